// Stand-in for UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour and
// ScriptableObject: the object model of the engine, with Unity's lifecycle driven by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public HideFlags hideFlags;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }
        /// <summary>
        /// The rotation argument is ignored here, whereas Unity applies it to the clone's
        /// transform.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Instantiate(original, null, false);
            GameObjectOf(clone).transform.position = position;
            EngineHost.Activated(GameObjectOf(clone));
            return clone;
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            T clone = Instantiate(original, parent, false);
            EngineHost.Activated(GameObjectOf(clone));
            return clone;
        }
        static T Instantiate<T>(T original, Transform parent, bool activate) where T : Object
        {
            GameObject source = GameObjectOf(original);
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            clone.transform.SetParentSilently(parent);
            if (parent == null) clone.transform.localPosition = source.transform.position;
            return (T)map[original];
        }

        static GameObject GameObjectOf(Object o) { return o is GameObject g ? g : ((Component)o).gameObject; }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name, source.activeSelf);
            clone.layer = source.layer;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localScale = source.transform.localScale;
            map[source] = clone;
            foreach (Component c in source.components)
            {
                Component copy = c is Transform ? (c is RectTransform ? clone.transform.ToRect() : clone.transform) : clone.Attach(c.GetType());
                if (c is RectTransform r) r.CopyRectTo((RectTransform)copy);
                if (c is Behaviour b) ((Behaviour)copy).enabledSilently = b.enabled;
                map[c] = copy;
            }
            map[source.transform] = clone.transform;
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParentSilently(clone.transform);
            return clone;
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
            return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
        }

        // Copies the serialized fields, pointing references inside the cloned hierarchy at the clone's
        // counterparts, as Unity's serializer does.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        /// <summary>
        /// Values that are not Unity objects, arrays or generic lists are passed through as the
        /// same reference. A [Serializable] class instance, or a dictionary in a public field,
        /// therefore ends up shared between the original and the clone. Unity's serializer
        /// deep-copies the former and does not copy the latter.
        /// </summary>
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return !ReferenceEquals(o, null) && map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        public static void Destroy(Object obj) { if (obj) EngineHost.pendingDestroys.Add(obj); }
        public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }
        /// <summary>
        /// This does nothing here, whereas Unity keeps the target alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in EngineHost.components)
                if (c is T t && c && c.gameObject.activeInHierarchy) return t;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active;
        public int layer;
        public Transform transform { get; internal set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool active)
        {
            this.name = name;
            this.active = active;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) EngineHost.ActivationChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
                foreach (Type required in r.types)
                    if (GetComponent(required) == null) AddComponent(required);
            if (type == typeof(RectTransform)) return transform is RectTransform rt ? rt : transform.ToRect();
            Component c = Attach(type);
            if (activeInHierarchy) EngineHost.Awaken(c);
            return c;
        }

        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            EngineHost.components.Add(c);
            return c;
        }

        static void CheckType(Type t)
        {
            if (!typeof(Component).IsAssignableFrom(t) && !t.IsInterface)
                throw new ArgumentException("GetComponent requires that the requested component '" + t.Name + "' derives from MonoBehaviour or Component or is an interface.");
        }

        public T GetComponent<T>() { CheckType(typeof(T)); return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            CheckType(type);
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }
        public T[] GetComponents<T>()
        {
            CheckType(typeof(T));
            return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;
        internal bool enabledSilently { set { isEnabled = value; } }
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy) EngineHost.EnabledChanged(this, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { EngineHost.StopCoroutines(this); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// No Awake or OnEnable is called on the new instance, whereas Unity's CreateInstance calls
        /// both.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var o = (T)Activator.CreateInstance(typeof(T), true);
            o.name = typeof(T).Name;
            return o;
        }
    }
}
