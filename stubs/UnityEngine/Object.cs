// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour, MonoBehaviour) and attributes.
//
// Host-facing additions (besides the Unity API):
// - GameObject.MakePrefab() marks a root object as a prefab asset and returns it: it and its children stay out of
//   the world (no Awake/OnEnable/Update, not found by Find/FindObjectOfType, not destroyed by scene loads), while
//   Object.Instantiate(prefab) yields an active clone in the world. Call it right after `new GameObject(...)`,
//   before adding components (inside a scene builder or Engine.Build the order does not matter, since Awake waits
//   for the builder's end).
// - A prefab may also simply be an inactive object (SetActive(false)): its clones are then inactive too.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int instanceId = ++nextId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public int GetInstanceID() { return instanceId; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override int GetHashCode() { return instanceId; }
        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        internal Object CloneAsset()
        {
            var copy = (Object)MemberwiseClone();
            copy.instanceId = ++nextId;
            copy.name = name + "(Clone)";
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original, null, null); }
        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // A component or a child object passes its root here, and that root is kept. Unity
            // applies DontDestroyOnLoad only to root objects: it leaves a non-root object as it is
            // and logs a warning.
            if (go != null) go.transform.root.gameObject.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            var all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var all = FindObjectsOfType(typeof(T));
            var result = new T[all.Length];
            Array.Copy(all, result, all.Length);
            return result;
        }
        public static Object[] FindObjectsOfType(Type type)
        {
            var result = new List<Object>();
            if (type == typeof(GameObject))
            {
                foreach (var go in Engine.objects)
                    if (go.activeInHierarchy) result.Add(go);
            }
            else
            {
                foreach (var c in Engine.components)
                    if (!c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy) result.Add(c);
            }
            return result.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, prefab, keep;
        readonly Transform trans;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            trans = new Transform();
            Engine.Register(trans, this);
            Engine.objects.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform { get { return trans; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active) return false;
                var p = trans.parent;
                return p == null ? !prefab : p.gameObject.activeInHierarchy;
            }
        }
        /// <summary>activeInHierarchy that also holds inside a prefab (for GetComponentsInChildren).</summary>
        bool activeChain { get { return active && !destroyed && (trans.parent == null || trans.parent.gameObject.activeChain); } }

        /// <summary>Host: marks this root object as a prefab asset (see the top of this file).</summary>
        public GameObject MakePrefab()
        {
            prefab = true;
            Engine.UpdateLife(this);
            return this;
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            active = value;
            Engine.UpdateLife(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Engine.Register(c, this);
            Engine.WakeComponent(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Collect<T>(true, includeInactive).ToArray(); }

        List<T> Collect<T>(bool children, bool includeInactive)
        {
            var result = new List<T>();
            foreach (var c in Collect(typeof(T), children, includeInactive)) result.Add((T)(object)c);
            return result;
        }
        List<Component> Collect(Type type, bool children, bool includeInactive)
        {
            var result = new List<Component>();
            Collect(type, children, includeInactive, result);
            return result;
        }
        void Collect(Type type, bool children, bool includeInactive, List<Component> result)
        {
            if (children && !includeInactive && !activeChain) return;
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) result.Add(c);
            if (children)
                foreach (var child in trans.children) child.gameObject.Collect(type, true, includeInactive, result);
        }

        public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Engine.Send(this, methodName, value, true, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options); }

        // Unity 4 shortcuts
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var go in Engine.objects)
                    if (go.activeInHierarchy && go.trans.parent == null && go.name == parts[0])
                    {
                        if (parts.Length == 1) return go;
                        var t = go.trans.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            foreach (var go in Engine.objects)
                if (go.activeInHierarchy && go.name == name) return go;
            return null;
        }
        /// <summary>
        /// A tag that no object carries gives null in this stub. Unity instead throws when the tag
        /// is not defined in its tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Engine.objects)
                if (go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        /// <summary>
        /// Any string is compared as it is. Unity logs an error when the tag is not defined.
        /// </summary>
        public bool CompareTag(string t) { return owner.tag == t; }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.SendMessage(methodName, value, options); }

        // Unity 4 shortcuts
        public Collider collider { get { return owner.collider; } }
        public Collider2D collider2D { get { return owner.collider2D; } }
        public Renderer renderer { get { return owner.renderer; } }

        /// <summary>Called by the engine when the owner leaves the world (deactivated or destroyed).</summary>
        internal virtual void Sleep() { }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                EnabledChanged();
            }
        }
        internal virtual void EnabledChanged() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableCalled;

        internal override void EnabledChanged() { Engine.WakeComponent(this); if (!isEnabled) Engine.Disable(this); }
        internal override void Sleep() { Engine.Disable(this); Engine.StopCoroutines(this, null); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var routine = Engine.CallForResult(this, methodName, value) as IEnumerator;
            return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Only one required type is held. Unity's RequireComponent also takes two or three types
        /// in one attribute.
        /// </summary>
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public abstract class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
}
