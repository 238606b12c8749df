// Stand-in for the Unity engine (not Unity itself): objects, components and the hierarchy,
// with only the members that the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = !(a is null) && !a.destroyed, aliveB = !(b is null) && !b.destroyed;
            return aliveA || aliveB ? ReferenceEquals(a, b) : true;
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Only a GameObject is destroyed here, and at once; any other object passed in is left as
        /// it is. Unity also destroys components and assets, and does it after the current Update
        /// loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go == null) return;
            go.SetActive(false);
            foreach (GameObject g in go.Subtree())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                GameObject.all.Remove(g);
            }
            if (!(go.transform.parent is null)) go.transform.parent.children.Remove(go.transform);
        }

        // A scene load destroys nothing here, so there is nothing to keep.
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>Copies the object with its children and components; references inside the copy point at the copies.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Engine.building = true;
            GameObject copy = Copy(original, map);
            Engine.building = false;
            copy.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                        else if (v is Object[] array)
                        {
                            var copied = (Object[])array.Clone();
                            for (int i = 0; i < copied.Length; i++)
                                if (!(copied[i] is null) && map.TryGetValue(copied[i], out mapped)) copied[i] = mapped;
                            f.SetValue(c, copied);
                        }
                    }
            }
            copy.transform.SetParent(parent);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { active = original.active };
            map[original] = go;
            go.components.Clear();
            foreach (Component c in original.components)
            {
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                copy.Reset();
                map[c] = copy;
                go.components.Add(copy);
            }
            go.transform = (Transform)map[original.transform];
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, map).transform.SetParent(go.transform);
            return go;
        }

        public static Object FindObjectOfType(Type type)
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            all.Add(this);
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        public Transform transform { get; internal set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Sync(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.Sync(this);
            return c;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        /// <summary>An active object of that name, or null.</summary>
        public static GameObject Find(string name) { return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

        internal IEnumerable<GameObject> Subtree()
        {
            return new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Subtree()));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        internal virtual void Reset() { }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Local position and scale are left unchanged here; Unity's SetParent keeps the world
        /// position by default and changes the local values to do so.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (!(parent is null)) parent.children.Remove(this);
            parent = newParent;
            if (!(newParent is null)) newParent.children.Add(this);
            Engine.Sync(gameObject);
        }

        internal override void Reset()
        {
            children = new List<Transform>();
            parent = null;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// The size here comes from sizeDelta alone; in Unity the rect also depends on the anchors
        /// and matches sizeDelta only when the anchors meet.
        /// </summary>
        public Rect rect { get { return new Rect { width = sizeDelta.x, height = sizeDelta.y }; } }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabledState, started;

        internal override void Reset() { awoken = enabledState = started = false; }

        // Unity finds Awake, OnEnable, Start, Update and OnDisable by name, private ones too.
        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
    }
}
