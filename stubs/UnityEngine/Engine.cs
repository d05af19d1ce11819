// Stand-in for Unity's player loop and its static services (Time, Input, Random, Debug,
// Application, ScreenCapture) and the attributes src/ uses. Written for this project; Unity itself
// cannot run here. Engine is the host's side: one call of Frame runs one frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        static readonly List<GameObject> s_destroyQueue = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();
        static GameObject s_lastHovered;

        public static int frameCount { get; private set; }
        public static bool quit { get; internal set; }

        /// <summary>
        /// The object under the mouse: it gets OnMouseOver each frame and OnMouseExit when left.
        /// </summary>
        public static GameObject hovered;

        public static IReadOnlyList<GameObject> sceneObjects { get { return objects; } }

        /// <summary>
        /// One frame: pending Starts, mouse messages, Update, LateUpdate, then the frame's Destroys.
        /// </summary>
        public static void Frame()
        {
            Time.Advance();
            var snapshot = behaviours.ToList();
            foreach (Behaviour b in snapshot)
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            if (s_lastHovered != hovered && s_lastHovered) SendToObject(s_lastHovered, "OnMouseExit");
            s_lastHovered = hovered;
            if (hovered) SendToObject(hovered, "OnMouseOver");
            foreach (Behaviour b in snapshot) if (b.live && b.started) Send(b, "Update");
            foreach (Behaviour b in snapshot) if (b.live && b.started) Send(b, "LateUpdate");
            FlushDestroyed();
            Input.EndFrame();
            frameCount++;
        }

        /// <summary>
        /// The editor's gizmo pass over the active objects.
        /// </summary>
        public static void DrawGizmos()
        {
            foreach (Behaviour b in behaviours.ToList()) if (b.gameObject.activeInHierarchy) Send(b, "OnDrawGizmos");
        }

        /// <summary>
        /// Unloads the scene and sets game time, input and quit back, so a new scene starts afresh;
        /// the real time since start-up goes on.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) QueueDestroy(go);
            FlushDestroyed();
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            hovered = s_lastHovered = null;
            frameCount = 0;
            quit = false;
            Time.Reset();
            Input.SetKeys(new KeyCode[0]);
            Input.EndFrame();
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj is GameObject go && go && !s_destroyQueue.Contains(go)) s_destroyQueue.Add(go);
        }

        static void FlushDestroyed()
        {
            while (s_destroyQueue.Count > 0)
            {
                GameObject go = s_destroyQueue[0];
                s_destroyQueue.RemoveAt(0);
                if (!go) continue;
                go.transform.SetParent(null, true);
                var all = go.Hierarchy().ToList();
                foreach (GameObject g in all) g.m_active = false;
                RefreshHierarchy(go);
                foreach (GameObject g in all)
                    foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                        if (b.awake) Send(b, "OnDestroy");
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
                behaviours.RemoveAll(b => b.destroyed);
                colliders.RemoveAll(c => c.destroyed);
            }
        }

        internal static void RefreshHierarchy(GameObject go)
        {
            foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>(true)) Refresh(b);
        }

        /// <summary>
        /// Sends OnEnable or OnDisable when a behaviour starts or stops being active and enabled.
        /// </summary>
        internal static void Refresh(Behaviour b)
        {
            bool live = !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
            if (b.gameObject.activeInHierarchy) b.awake = true;
            if (live == b.live) return;
            b.live = live;
            Send(b, live ? "OnEnable" : "OnDisable");
        }

        static void SendToObject(GameObject go, string message)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) if (b.live) Send(b, message);
        }

        /// <summary>
        /// Calls the message by name, found on the class or its base classes whatever its access.
        /// An exception is logged and the frame goes on, as in the engine.
        /// </summary>
        internal static void Send(Behaviour b, string message)
        {
            Type type = b.GetType();
            if (!s_messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(Behaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                s_messages[(type, message)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException + "\n  in " + b.name + " " + type.Name + "." + message);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale = 1f;
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance()
        {
            deltaTime = timeScale / 60f;
            time += deltaTime;
            realtimeSinceStartup += 1f / 60f;
        }

        internal static void Reset()
        {
            deltaTime = time = 0f;
            timeScale = 1f;
        }
    }

    public enum KeyCode
    {
        None, W, A, S, D, E, Escape, F12, Mouse0
    }

    public static class Input
    {
        static HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_previous = new HashSet<KeyCode>();

        /// <summary>
        /// For the host: the keys down in the coming frame. A new press counts as key-down even if
        /// the same key was down in the frame before.
        /// </summary>
        public static void SetKeys(IEnumerable<KeyCode> keys, bool newPress = false)
        {
            s_down = new HashSet<KeyCode>(keys);
            if (newPress) s_previous.ExceptWith(s_down);
        }

        internal static void EndFrame()
        {
            s_previous = new HashSet<KeyCode>(s_down);
        }

        public static bool GetKey(KeyCode key)
        {
            return s_down.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_down.Contains(key) && !s_previous.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && GetKeyDown(KeyCode.Mouse0);
        }
    }

    public static class Random
    {
        static readonly System.Random s_random = new System.Random();
        const int STEPS = 1 << 24;

        /// <summary>
        /// In [0, 1], both ends included.
        /// </summary>
        public static float value { get { return s_random.Next(STEPS + 1) / (float)STEPS; } }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        /// <summary>
        /// The maximum is excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : s_random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("ERROR: " + message);
        }
    }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }

        /// <summary>
        /// There is no browser here, so the address is printed.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public static class ScreenCapture
    {
        /// <summary>
        /// There is no renderer here, so a blank 1x1 PNG stands in for the picture.
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
            System.IO.File.WriteAllBytes(filename, Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height = 8f)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
