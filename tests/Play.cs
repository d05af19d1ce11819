using System;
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
    /// README's session up to the ticket machine at the Harbour: Blob1's ticket at Seaside, the
    /// ride aboard, Blob2's ticket and item, then E at the machine.
    /// </summary>
    protected static readonly string[] ToHarbourMachine =
    {
        "hold W 45", "press E", "hold S 20", "hold A 50", "hold W 14", "press E", "hold W 35", "click StationList/0 SetNextStation", "wait 2800",
        "hold D 230", "hold W 2", "press E", "wait 12", "press E", "hold S 74", "hold A 258", "press E",
    };

    /// <summary>
    /// From the Harbour's machine back to the train button, E, and aboard.
    /// </summary>
    protected static readonly string[] ToTrainMenu = { "hold D 37", "hold W 30", "press E", "hold W 35" };

    /// <summary>
    /// Runs the commands and returns the screen after the last one.
    /// </summary>
    protected static string Run(params string[] commands)
    {
        string screen = null;
        foreach (string command in commands) screen = Program.Run(command);
        return screen;
    }

    /// <summary>
    /// Runs frames until done holds, at most max of them, and asserts that it holds.
    /// </summary>
    protected static void FrameUntil(Func<bool> done, int max)
    {
        for (int i = 0; i < max && !done(); i++) Engine.Frame();
        Assert.True(done());
    }

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        Assert.True(Vector3.Distance(expected, actual) < tolerance, $"{actual} is not at {expected}");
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
