using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the start's scene afresh and plays it with the start's commands.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        ((HashSet<NPCType>)typeof(NPC).GetField("npcsOnTrain", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        Scene.Load();
    }

    /// <summary>
    /// Runs the commands and returns the screen after the last one.
    /// </summary>
    protected static string Run(params string[] commands)
    {
        string screen = null;
        foreach (string command in commands) screen = Program.Run(command);
        return screen;
    }

    protected static GameObject Object(string name)
    {
        return Scene.Find(name);
    }

    protected static T Component<T>(string name)
    {
        return Scene.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// A field as the inspector shows it, whatever its access.
    /// </summary>
    protected static T Field<T>(object target, string field)
    {
        return (T)Scene.Get(target, field);
    }
}
