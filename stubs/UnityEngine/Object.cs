// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// ScriptableObject, with the engine's copy (Instantiate) and deferred Destroy. Written for this
// project; Unity itself cannot run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name = "";
        internal bool destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        // A destroyed object compares equal to null and is false, as in the engine.
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && !this;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            // This stub uses the short type name, giving "Cube (GameObject)". Unity prints the
            // full name, as in "Cube (UnityEngine.GameObject)".
            return name + " (" + GetType().Name + ")";
        }

        /// <summary>
        /// Assets (materials, scriptable objects) are copied field by field.
        /// </summary>
        internal virtual Object CopyAsset()
        {
            var copy = (Object)MemberwiseClone();
            copy.name = name + "(Clone)";
            return copy;
        }

        public static void Destroy(Object obj)
        {
            Engine.QueueDestroy(obj);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject go) return (T)(Object)Cloner.CloneHierarchy(go, null);
            if (original is Component c) return (T)(Object)Cloner.CloneHierarchy(c.gameObject, c);
            // A null original gets past both type tests and throws NullReferenceException on this
            // call in this stub. Unity's Instantiate throws ArgumentException for a null original.
            return (T)original.CopyAsset();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_active = true;

        public int layer;
        public Transform transform { get; }

        /// <summary>
        /// The default name in this stub is "GameObject". Unity names an object made this way "New
        /// Game Object".
        /// </summary>
        public GameObject() : this("GameObject")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return m_active; } }

        public bool activeInHierarchy
        {
            get { return m_active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            m_active = value;
            Engine.RefreshHierarchy(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = Attach(type);
            if (component is Behaviour behaviour) Engine.Refresh(behaviour);
            return component;
        }

        /// <summary>
        /// A new component of the type, registered with the engine but not yet enabled.
        /// </summary>
        internal Component Attach(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (component is Behaviour behaviour) Engine.behaviours.Add(behaviour);
            if (component is Collider collider) Engine.colliders.Add(collider);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                // Inactive objects on the way up are searched in this stub too. Unity's
                // GetComponentInParent by default considers only active game objects.
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>
        /// The first active object of that name, in creation order.
        /// </summary>
        public static GameObject Find(string name)
        {
            // The name is compared whole in this stub, so "A/B" matches only an object literally
            // named so. Unity's Find treats a '/' as a path through the hierarchy.
            return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject go in child.gameObject.Hierarchy()) yield return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_enabled = true;
        internal bool live, awake, started;

        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; Engine.Refresh(this); }
        }

        public bool isActiveAndEnabled { get { return live; } }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T { name = typeof(T).Name };
        }
    }

    /// <summary>
    /// Copies a hierarchy as the engine serializes it: public and [SerializeField] fields, with
    /// references into the copied hierarchy pointing at their copies.
    /// </summary>
    static class Cloner
    {
        public static Object CloneHierarchy(GameObject original, Component wanted)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject root = CopyObjects(original, null, map, pairs);
            root.name = original.name + "(Clone)";
            root.transform.localPosition = original.transform.position;
            root.transform.localRotation = original.transform.rotation;
            foreach (var (from, to) in pairs) CopyFields(from, to, typeof(Component), map);
            root.SetActive(original.activeSelf);
            return wanted == null ? root : (Object)map[wanted];
        }

        static GameObject CopyObjects(GameObject original, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(original.name) { layer = original.layer };
            copy.m_active = parent != null && original.activeSelf;
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component n = copy.Attach(c.GetType());
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in original.transform.children)
                CopyObjects(child.gameObject, copy.transform, map, pairs);
            return copy;
        }

        static void CopyFields(object from, object to, Type stop, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializable(f.FieldType);
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.Assembly == typeof(object).Assembly && !t.IsGenericType) return false;
            if (t.IsArray) return IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            return !t.IsGenericType && (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string) return value;
            if (!t.IsValueType && map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Object) return value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(t.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(t);
                map[value] = copy;
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            object result = t.IsValueType ? value : Activator.CreateInstance(t, true);
            if (!t.IsValueType) map[value] = result;
            CopyFields(value, result, typeof(object), map);
            return result;
        }
    }
}
