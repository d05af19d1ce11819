using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.AzureSky;
using UnityEngine.UI;

/// <summary>
/// The start: loads the scene and plays it frame by frame from commands typed on standard input,
/// printing what the screen shows after each one.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Load();
        Console.WriteLine(Screen());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            Console.WriteLine(Run(line));
        }
    }

    /// <summary>
    /// Runs one command and returns what it prints: its own answer, then the screen.
    /// </summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            string answer = Command(words[0], words.Skip(1).ToArray());
            return (answer == null ? "" : answer + "\n") + Screen();
        }
        catch (TargetInvocationException e)
        {
            return line + " threw " + e.InnerException;
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is KeyNotFoundException)
        {
            return "cannot run '" + line + "': " + e.Message;
        }
    }

    static string Command(string verb, string[] args)
    {
        switch (verb)
        {
            case "hold":
                KeyCode[] keys = args[0].Split('+').Select(k => Enum.Parse<KeyCode>(k, true)).ToArray();
                int held = int.Parse(args[1]);
                for (int i = 0; i < held && !Engine.quit; i++)
                {
                    Input.SetKeys(keys, i == 0);
                    Engine.Frame();
                }
                return null;
            case "press":
                Input.SetKeys(new[] { Enum.Parse<KeyCode>(args[0], true) }, true);
                Engine.Frame();
                return null;
            case "wait":
                Input.SetKeys(new KeyCode[0]);
                int frames = int.Parse(args[0]);
                for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
                return null;
            case "hover":
                Engine.hovered = args.Length == 0 ? null : Object(args[0]);
                return null;
            case "click":
                return Click(Object(args[0]), args[1], args.Skip(2).ToArray());
            case "move":
                Object(args[0]).transform.position = new Vector3(Number(args[1]), Number(args[2]), Number(args[3]));
                return null;
            case "load":
                Scene.Load();
                return null;
            case "gizmos":
                Engine.DrawGizmos();
                return null;
            case "show":
                return Show(Object(args[0]));
            default:
                throw new KeyNotFoundException("unknown command " + verb);
        }
    }

    static GameObject Object(string name)
    {
        return Scene.Find(name) ?? throw new KeyNotFoundException("no object named " + name);
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// What a UI button or an animation event bound to the method does: calls it on the object's
    /// component that has it.
    /// </summary>
    static string Click(GameObject target, string method, string[] args)
    {
        foreach (Component component in target.GetComponents<Component>())
        {
            MethodInfo m = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) continue;
            object[] values = m.GetParameters().Select((p, i) => Argument(p.ParameterType, args[i])).ToArray();
            object result = m.Invoke(component, values);
            return m.ReturnType == typeof(void) ? null : "returned " + Format(result);
        }
        throw new KeyNotFoundException(target.name + " has no method " + method + " with " + args.Length + " arguments");
    }

    static object Argument(Type type, string text)
    {
        if (type.IsEnum) return Enum.Parse(type, text, true);
        if (type == typeof(GameObject)) return Object(text);
        if (typeof(Component).IsAssignableFrom(type)) return Object(text).GetComponent(type);
        if (type == typeof(string)) return text;
        if (type == typeof(Vector3))
        {
            float[] xyz = text.Split(',').Select(Number).ToArray();
            return new Vector3(xyz[0], xyz[1], xyz[2]);
        }
        return Convert.ChangeType(Number(text), type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The screen: frame and time of day, the texts and images shown under the canvas, the
    /// conductor, the selected object and the train.
    /// </summary>
    public static string Screen()
    {
        var s = new StringBuilder();
        var sky = Scene.Find("Sky")?.GetComponent<AzureTimeController>();
        var time = GameTime.instance;
        s.Append("frame ").Append(Engine.frameCount).Append("  time ").Append(sky ? sky.timeline.ToString("0.00", CultureInfo.InvariantCulture) : "-")
            .Append(time ? (time.isDay ? " day" : " night") : "").Append(Time.timeScale == 0 ? "  PAUSED" : "").AppendLine();
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas)
        {
            foreach (TMP_Text text in canvas.GetComponentsInChildren<TMP_Text>()) s.Append("  [").Append(text.name).Append("] ").AppendLine(text.text);
            foreach (Image image in canvas.GetComponentsInChildren<Image>())
                s.Append("  [").Append(image.name).Append("] image ").Append(image.sprite ? image.sprite.name : "-").Append(' ').AppendLine(image.color.ToString());
        }
        if (Conductor.instance)
        {
            Transform c = Conductor.instance.transform;
            s.Append("conductor ").Append(c.position).Append(" on ").Append(c.parent ? c.parent.name : "ground")
                .Append(Conductor.instance.gameObject.activeInHierarchy ? "" : " (hidden)");
            var selected = (Interactable)Scene.Get(Conductor.instance.GetComponent<InteractWithObject>(), "m_currentSelected");
            s.Append("  selected ").AppendLine(selected ? selected.name : "-");
        }
        if (Train.instance)
            s.Append("train ").Append(Train.instance.transform.position).Append(" speed ")
                .Append(Train.instance.GetComponent<MoveData>().currentSpeed.ToString("0.00", CultureInfo.InvariantCulture))
                .Append(" station ").Append(Stations.instance.currentStation).Append(" -> ").Append(Stations.instance.nextStation);
        return s.ToString();
    }

    /// <summary>
    /// As the editor's inspector lists it: position, parent, active state and every component's
    /// fields.
    /// </summary>
    static string Show(GameObject go)
    {
        var s = new StringBuilder();
        s.Append(go.name).Append(" at ").Append(go.transform.position).Append(" rotation ").Append(go.transform.eulerAngles)
            .Append(" parent ").Append(go.transform.parent ? go.transform.parent.name : "-")
            .Append(go.activeSelf ? " active" : " inactive").Append(go.activeInHierarchy ? "" : " (not in hierarchy)").AppendLine();
        foreach (Component component in go.GetComponents<Component>())
        {
            if (component is Transform) continue;
            s.Append("  ").Append(component.GetType().Name).AppendLine(component is Behaviour b && !b.enabled ? " (disabled)" : "");
            for (Type t = component.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.Name.StartsWith("<")) s.Append("    ").Append(f.Name).Append(" = ").AppendLine(Format(f.GetValue(component)));
                foreach (PropertyInfo p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (p.GetIndexParameters().Length == 0 && p.GetMethod != null && !p.GetMethod.IsStatic && !p.Name.StartsWith("transform") && !p.Name.StartsWith("gameObject"))
                        s.Append("    ").Append(p.Name).Append(" = ").AppendLine(Format(Property(p, component)));
            }
        }
        return s.ToString().TrimEnd();
    }

    static object Property(PropertyInfo p, object target)
    {
        try
        {
            return p.GetValue(target);
        }
        catch (TargetInvocationException e)
        {
            return "(" + e.InnerException.GetType().Name + ")";
        }
    }

    static string Format(object value)
    {
        switch (value)
        {
            case null:
                return "null";
            case Material material:
                return material.name + " " + Format(Scene.Get(material, "m_colors")) + " " + Format(Scene.Get(material, "m_floats"));
            case UnityEngine.Object o:
                return o ? o.name : "null (destroyed)";
            case string text:
                return "\"" + text + "\"";
            case float f:
                return f.ToString("0.###", CultureInfo.InvariantCulture);
            case IDictionary dictionary:
                return "{" + string.Join(", ", dictionary.Keys.Cast<object>().Select(k => Format(k) + ": " + Format(dictionary[k]))) + "}";
            case IEnumerable list:
                return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
            case BehaviorDesigner.Runtime.SharedVariable shared:
                return Format(shared.GetValue());
            default:
                Type type = value.GetType();
                if (type.Namespace == null && !type.IsEnum)
                    return "{" + string.Join(", ", type.GetFields().Select(f => f.Name + ": " + Format(f.GetValue(value)))) + "}";
                return value.ToString();
        }
    }
}
