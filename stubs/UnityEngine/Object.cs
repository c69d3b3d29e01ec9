// Stands in for the Unity engine (UnityEngine.dll): Object, GameObject, Component, Behaviour, Transform.
// Scene-less: path lookups create the objects a scene would have held, GetComponent adds a missing component.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public class Object
    {
        static int lastId;
        [NonSerialized] internal int id = System.Threading.Interlocked.Increment(ref lastId);
        [NonSerialized] internal volatile bool destroyed;
        [NonSerialized] string objName = "";

        public virtual string name
        {
            get { return objName; }
            set { objName = value; }
        }

        public int GetInstanceID()
        {
            return id;
        }

        internal Object copy()
        {
            Object o = (Object)MemberwiseClone();
            o.id = System.Threading.Interlocked.Increment(ref lastId);
            return o;
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
                return false;
            return this == (Object)other;
        }

        public override int GetHashCode()
        {
            return id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // Like Unity: a destroyed object compares equal to null and converts to false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null, bNull = (object)b == null;
            if (aNull && bNull)
                return true;
            if (bNull)
                return a.destroyed;
            if (aNull)
                return b.destroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        public static void Destroy(Object obj)
        {
            Host.destroyLater(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            Host.destroyLater(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            Host.destroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject.keep = true;
        }

        public static Object Instantiate(Object original)
        {
            return Host.clone(original, null);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Host.clone(original, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Host.clone(original, parent);
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool selfActive = true;
        [NonSerialized] internal bool isAsset;   // a placeholder asset (prefab): never active, not in the scene
        [NonSerialized] internal bool keep;      // DontDestroyOnLoad
        [NonSerialized] readonly Transform trans;
        public int layer;

        public GameObject() : this("New Game Object", false, null) { }

        public GameObject(string name) : this(name, false, null) { }

        public GameObject(string name, params Type[] components) : this(name, false, components) { }

        internal GameObject(string name, bool asset, Type[] types)
        {
            this.name = name;
            isAsset = asset;
            trans = (Transform)Host.create(this, typeof(Transform));
            components.Add(trans);
            if (!asset)
                Host.addRoot(this);
            if (types != null)
                foreach (Type t in types)
                    AddComponent(t);
        }

        public Transform transform { get { return trans; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return selfActive; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!selfActive || destroyed)
                    return false;
                Transform p = trans.parentT;
                return p != null ? p.gameObject.activeInHierarchy : !isAsset;
            }
        }

        public void SetActive(bool value)
        {
            Host.setActive(this, value);
        }

        public static GameObject Find(string name)
        {
            return Host.find(name);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Host.addComponent(this, typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return Host.addComponent(this, componentType);
        }

        // Scene-less: the scene's object carried the component, so a missing one is added.
        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        /// <summary>
        /// Unlike Unity, which returns null when the object has no component of that type, this
        /// adds the missing one whenever Host.canAdd accepts the type.
        /// </summary>
        public Component GetComponent(Type type)
        {
            Component c = Host.findComponent(this, type);
            if (c == null && Host.canAdd(type))
                c = Host.addComponent(this, type);
            return c;
        }

        // Looks only, adds nothing.
        public bool TryGetComponent<T>(out T component)
        {
            component = (T)(object)Host.findComponent(this, typeof(T));
            return component != null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in Host.componentsOf(this))
                if (c is T t)
                    list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            if (found.Length > 0)
                return found[0];
            // When no child matches, this falls back to GetComponent, which can add the component
            // to this object; Unity returns null instead.
            return GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            foreach (GameObject go in Host.subtree(this))
                if (includeInactive || go.activeInHierarchy)
                    foreach (Component c in Host.componentsOf(go))
                        if (c is T t)
                            list.Add(t);
            return list.ToArray();
        }

        public void SendMessage(string methodName)
        {
            Host.sendMessage(this, methodName, null, false);
        }

        public void SendMessage(string methodName, object value)
        {
            Host.sendMessage(this, methodName, value, true);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public Component()
        {
            go = Host.constructing;
        }

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go != null ? go.transform : null; } }

        public override string name
        {
            get { return go != null ? go.name : base.name; }
            set { if (go != null) go.name = value; else base.name = value; }
        }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public bool TryGetComponent<T>(out T component) { return go.TryGetComponent(out component); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        [NonSerialized] bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (this is MonoBehaviour b)
                    Host.enabledChanged(b);
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && go != null && go.activeInHierarchy; } }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 lossyScale
        {
            get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
        }

        // World position from translation and scale (rotation is not modelled).
        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition); }
            set { localPosition = parentT == null ? value : Vector3.Unscale(value - parentT.position, parentT.lossyScale); }
        }

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; }
        }

        public int childCount { get { lock (Host.sync) return children.Count; } }

        public Transform GetChild(int index)
        {
            lock (Host.sync)
                return children[index];
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Host.setParent(this, p, worldPositionStays);
        }

        // Scene-less: each missing name on the path is created, as the scene would have held it.
        public Transform Find(string n)
        {
            // Unity returns null when any name on the path is missing.
            Transform t = this;
            foreach (string part in n.Split('/'))
                if (part.Length > 0)
                    t = t.child(part) ?? Host.newChild(t, part);
            return t;
        }

        internal Transform child(string n)
        {
            lock (Host.sync)
                foreach (Transform c in children)
                    if (c.gameObject.name == n)
                        return c;
            return null;
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
            float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
            // Yaw (-180 to 180) and pitch (-90 to 90) are stored as computed and roll is set to 0,
            // so negative angles read back; Unity's localEulerAngles reads back in the range 0 to
            // 360.
            localEulerAngles = new Vector3(pitch, yaw, 0);
        }

        public IEnumerator GetEnumerator()
        {
            Transform[] snapshot;
            lock (Host.sync)
                snapshot = children.ToArray();
            return snapshot.GetEnumerator();
        }
    }
}
