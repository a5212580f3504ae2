// Stand-in for the Unity engine: the frame loop on a simulated clock, messages, coroutines, Invoke, Destroy,
// Instantiate (deep clone) and scene loading.
//
// Host-facing surface (static class Engine):
//   Reset()                         destroys every object at once (OnDisable/OnDestroy run), clears scene builders,
//                                   clock, input, layers, PlayerPrefs cache, timeScale=1, loadedLevel=0, then onReset.
//   event Action onReset
//   RegisterScene(int, Action)      LoadFirstScene(int index = 0) builds that scene (no OnLevelWasLoaded).
//   Build(Action)                   runs a builder the way scenes are built: Awake/OnEnable of the objects it
//                                   creates wait until it returns (all references can be set first), as in Unity.
//   Step(float dt = 1/30)           one frame.
//   frameCount, quitRequested, log (TextWriter, null by default), exceptions (script exceptions caught and logged)
//   AddLayer(string, int), PressKey(KeyCode), SetTouch(bool down, Vector3 screenPosition)
// Frame order: Start (for behaviours not started yet), Update, Invoke, coroutines, animators, 2D triggers,
// LateUpdate, Destroy (end of frame), then a pending LoadLevel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int resumeFrame;
        internal double resumeTime;
        internal bool done;
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static int buildDepth;
        static int? pendingLevel;
        static AsyncOperation pendingOperation;

        public static int frameCount { get; private set; }
        public static bool quitRequested;
        public static TextWriter log;
        public static readonly List<Exception> exceptions = new List<Exception>();
        public static event Action onReset;

        internal static double time, unscaledTime;
        internal static float deltaTime, timeScale = 1f;
        internal static int loadedLevel;
        internal static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        static Engine() { ResetLayers(); }

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string name;
            public double time;
            public float rate;
            public int frame;
            public bool cancelled;
        }

        // ---------------- host surface ----------------

        public static void Reset()
        {
            buildDepth = 0;
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            pendingLevel = null;
            pendingOperation = null;
            frameCount = 0;
            time = unscaledTime = 0;
            deltaTime = 0f;
            timeScale = 1f;
            loadedLevel = 0;
            quitRequested = false;
            Debug.isDebugBuild = true;
            exceptions.Clear();
            ResetLayers();
            Input.Clear();
            Physics2D.Clear();
            PlayerPrefs.ClearCache();
            // Each Reset fixes a 1024 by 768 full-screen size for the Camera conversions; in Unity
            // the size comes from the window or device.
            Screen.SetResolution(1024, 768, true);
            // A fixed seed makes every run after Reset draw the same sequence from Random; Unity
            // seeds its generator differently on each start.
            Random.seed = 12345;
            if (onReset != null) onReset();
        }

        static void ResetLayers()
        {
            layers.Clear();
            layers["Default"] = 0;
            layers["TransparentFX"] = 1;
            layers["Ignore Raycast"] = 2;
            layers["Water"] = 4;
            layers["UI"] = 5;
        }

        public static void AddLayer(string name, int index) { layers[name] = index; }
        public static void RegisterScene(int index, Action build) { scenes[index] = build; }

        public static void LoadFirstScene(int index = 0)
        {
            loadedLevel = index;
            Action build;
            if (scenes.TryGetValue(index, out build)) Build(build);
            else Debug.LogError("Scene " + index + " is not registered");
        }

        public static void Build(Action build)
        {
            buildDepth++;
            try { build(); }
            finally { buildDepth--; }
            if (buildDepth == 0)
                foreach (var go in objects.ToArray())
                    if (!go.destroyed && go.transform.parent == null) UpdateLife(go);
        }

        public static void PressKey(KeyCode key) { Input.Press(key); }
        public static void SetTouch(bool down, Vector3 screenPosition) { Input.SetTouch(down, screenPosition); }

        public static void Step(float dt = 1f / 30f)
        {
            frameCount++;
            // No cap applies, so one long step adds all of dt times timeScale to time; Unity
            // limits deltaTime to Time.maximumDeltaTime.
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
            Input.BeginFrame();

            var snapshot = components.ToArray();
            foreach (var c in snapshot)
            {
                var b = c as MonoBehaviour;
                if (b != null && !b.started && CanRun(b)) StartBehaviour(b);
            }
            foreach (var c in snapshot)
            {
                var b = c as MonoBehaviour;
                if (b == null || !CanRun(b)) continue;
                if (!b.started) StartBehaviour(b);
                if (CanRun(b)) Call(b, "Update");
            }
            RunInvokes();
            RunCoroutines();
            foreach (var c in components.ToArray())
            {
                var a = c as Animator;
                if (a != null && !a.destroyed) a.Tick(deltaTime);
            }
            // Trigger messages come after Update, Invoke and coroutines here; Unity sends them in
            // its physics step, before Update.
            Physics2D.StepTriggers();
            foreach (var c in components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b != null && b.started && CanRun(b)) Call(b, "LateUpdate");
            }
            EndOfFrame();
            Input.EndFrame();
        }

        static bool CanRun(MonoBehaviour b) { return !b.destroyed && b.isEnabled && b.awoken && b.owner.activeInHierarchy; }

        static void StartBehaviour(MonoBehaviour b)
        {
            b.started = true;
            Call(b, "Start");
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            components.RemoveAll(c => c.destroyed);
            objects.RemoveAll(g => g.destroyed);
            if (pendingLevel.HasValue) LoadPending();
        }

        // ---------------- objects and their life ----------------

        internal static void Register(Component c, GameObject go)
        {
            c.owner = go;
            go.components.Add(c);
            components.Add(c);
        }

        /// <summary>Wakes or puts to sleep every component of go and its children, after an activation change.</summary>
        internal static void UpdateLife(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy)
            {
                if (buildDepth > 0) return;
                foreach (var c in go.components.ToArray())
                {
                    if (!go.activeInHierarchy) return;
                    WakeComponent(c);
                }
            }
            else
            {
                foreach (var c in go.components.ToArray())
                    if (!c.destroyed) c.Sleep();
            }
            foreach (var child in go.transform.children.ToArray()) UpdateLife(child.gameObject);
        }

        /// <summary>Awake (once) and OnEnable for a behaviour whose object is in the world and active.</summary>
        internal static void WakeComponent(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null || b.destroyed || buildDepth > 0 || !b.owner.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.isEnabled && !b.enableCalled && !b.destroyed && b.owner.activeInHierarchy)
            {
                b.enableCalled = true;
                Call(b, "OnEnable");
            }
        }

        internal static void Disable(MonoBehaviour b)
        {
            if (!b.enableCalled) return;
            b.enableCalled = false;
            Call(b, "OnDisable");
        }

        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the Transform of " + obj.name + " is not allowed");
                return;
            }
            if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            var go = obj as GameObject;
            if (go != null)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) DestroyComponent(c);
                go.transform.Detach();
                go.destroyed = true;
                return;
            }
            var comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform) DestroyNow(comp.gameObject);
                else DestroyComponent(comp);
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            var b = c as MonoBehaviour;
            if (b != null)
            {
                Disable(b);
                StopCoroutines(b, null);
                CancelInvoke(b, null);
                if (b.awoken) Call(b, "OnDestroy");
            }
            else c.Sleep();
            c.destroyed = true;
            c.owner.components.Remove(c);
        }

        // ---------------- scenes ----------------

        internal static AsyncOperation LoadLevel(int index)
        {
            pendingLevel = index;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        static void LoadPending()
        {
            int index = pendingLevel.Value;
            var op = pendingOperation;
            pendingLevel = null;
            pendingOperation = null;
            Action build;
            if (!scenes.TryGetValue(index, out build))
            {
                Debug.LogError("Scene " + index + " couldn't be loaded: it is not registered");
                return;
            }
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keep && !go.prefab) DestroyNow(go);
            destroyQueue.Clear();
            components.RemoveAll(c => c.destroyed);
            objects.RemoveAll(g => g.destroyed);
            loadedLevel = index;
            Build(build);
            foreach (var c in components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b != null && CanRun(b)) Send(b, "OnLevelWasLoaded", index, true);
            }
            op.isDone = true;
        }

        // ---------------- messages ----------------

        static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && (paramCount < 0 || m.GetParameters().Length == paramCount)) { found = m; break; }
            methodCache[key] = found;
            return found;
        }

        /// <summary>Calls a parameterless message (Awake, Update...) if the behaviour has it, logging exceptions.</summary>
        internal static void Call(MonoBehaviour b, string name)
        {
            var m = FindMethod(b.GetType(), name, 0);
            if (m != null) Invoke(b, m, null);
        }

        static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { LogException(e); }
            return null;
        }

        internal static void LogException(Exception e)
        {
            exceptions.Add(e);
            var w = log ?? Console.Error;
            w.WriteLine("Exception: " + e);
        }

        /// <summary>Calls name on b with value (when the method takes a parameter). False when b has no such method.</summary>
        static bool Send(MonoBehaviour b, string name, object value, bool hasValue)
        {
            var m = FindMethod(b.GetType(), name, 1);
            if (m != null && (!hasValue || value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
            {
                var p = m.GetParameters()[0].ParameterType;
                object arg = hasValue && value != null ? value : (p.IsValueType ? Activator.CreateInstance(p) : null);
                Invoke(b, m, new[] { arg });
                return true;
            }
            m = FindMethod(b.GetType(), name, 0);
            if (m == null) return false;
            Invoke(b, m, null);
            return true;
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            // Every behaviour of go gets the message even when go is inactive; Unity sends no
            // messages to inactive objects.
            foreach (var c in go.components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b != null && !b.destroyed) received |= Send(b, name, value, hasValue);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver on " + go.name);
        }

        /// <summary>Animation events: the method may take the event (any other parameter gets its default).</summary>
        internal static void SendEvent(GameObject go, AnimationEvent e)
        {
            bool received = false;
            foreach (var c in go.components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b == null || b.destroyed) continue;
                var m = FindMethod(b.GetType(), e.functionName, 1);
                if (m != null)
                {
                    var p = m.GetParameters()[0].ParameterType;
                    // This stub's AnimationEvent carries no float, int, string or object payload,
                    // so any parameter other than the event itself gets its type's default (0 for
                    // an int); in Unity that parameter would get the matching value set on the
                    // event.
                    object arg = p == typeof(AnimationEvent) ? e : p.IsValueType ? Activator.CreateInstance(p) : null;
                    Invoke(b, m, new[] { arg });
                    received = true;
                }
                else if ((m = FindMethod(b.GetType(), e.functionName, 0)) != null)
                {
                    Invoke(b, m, null);
                    received = true;
                }
            }
            if (!received) Debug.LogError("AnimationEvent '" + e.functionName + "' on " + go.name + " has no receiver");
        }

        internal static object CallForResult(MonoBehaviour b, string name, object value)
        {
            var m = value != null ? FindMethod(b.GetType(), name, 1) : null;
            if (m != null) return Invoke(b, m, new[] { value });
            m = FindMethod(b.GetType(), name, 0);
            if (m != null) return Invoke(b, m, null);
            m = FindMethod(b.GetType(), name, 1);
            if (m != null) return Invoke(b, m, new object[] { null });
            Debug.LogError("Coroutine '" + name + "' couldn't be started: no such method on " + b.GetType().Name);
            return null;
        }

        // ---------------- coroutines ----------------

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!b.owner.activeInHierarchy || b.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = b, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    LogException(e);
                    co.done = true;
                    return;
                }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator)
                {
                    co.stack.Push((IEnumerator)y);
                    continue;
                }
                co.wait = y;
                co.resumeFrame = frameCount + 1;
                var w = y as WaitForSeconds;
                if (w != null) co.resumeTime = time + w.seconds - 1e-5;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (frameCount < co.resumeFrame) return false;
            if (co.wait is WaitForSeconds) return time >= co.resumeTime;
            if (co.wait is Coroutine) return ((Coroutine)co.wait).done;
            if (co.wait is AsyncOperation) return ((AsyncOperation)co.wait).isDone;
            return true;
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
                if (!co.done && Ready(co)) Advance(co);
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>Stops coroutines of b: all (methodName == null) or by method name.</summary>
        internal static void StopCoroutines(MonoBehaviour b, string methodName)
        {
            foreach (var co in coroutines)
                if (co.owner == (object)b && (methodName == null || methodName == co.methodName))
                    co.done = true;
        }

        // ---------------- Invoke ----------------

        internal static void AddInvoke(MonoBehaviour b, string name, float delay, float rate)
        {
            invokes.Add(new InvokeEntry { owner = b, name = name, time = time + delay - 1e-5, rate = rate, frame = frameCount });
        }

        internal static void CancelInvoke(MonoBehaviour b, string name)
        {
            foreach (var e in invokes)
                if (e.owner == (object)b && (name == null || e.name == name)) e.cancelled = true;
        }

        internal static bool IsInvoking(MonoBehaviour b, string name)
        {
            foreach (var e in invokes)
                if (!e.cancelled && e.owner == (object)b && (name == null || e.name == name)) return true;
            return false;
        }

        static void RunInvokes()
        {
            foreach (var e in invokes.ToArray())
            {
                int calls = 0;
                while (!e.cancelled && e.frame < frameCount && time >= e.time && calls++ < 100)
                {
                    if (e.owner.destroyed) { e.cancelled = true; break; }
                    if (e.rate > 0f) e.time += e.rate;
                    else e.cancelled = true;
                    var m = FindMethod(e.owner.GetType(), e.name, 0);
                    if (m != null) Invoke(e.owner, m, null);
                    else { Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called."); e.cancelled = true; }
                }
            }
            invokes.RemoveAll(e => e.cancelled);
        }

        // ---------------- Instantiate ----------------

        static readonly object Skip = new object();

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return original.CloneAsset();
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root;
            buildDepth++;
            try
            {
                root = CloneObject(src, map, pairs);
                root.name = src.name + "(Clone)";
                root.transform.localPosition = position ?? src.transform.position;
                root.transform.localRotation = rotation ?? src.transform.rotation;
                foreach (var p in pairs) CopyFields(p.Key, p.Value, p.Key.GetType(), map);
            }
            finally { buildDepth--; }
            if (buildDepth == 0) UpdateLife(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneObject(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                Register(copy, go);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
                var b = c as Behaviour;
                if (b != null) ((Behaviour)copy).isEnabled = b.isEnabled;
            }
            foreach (var child in src.transform.children)
            {
                var cc = CloneObject(child.gameObject, map, pairs);
                cc.transform.SetParent(go.transform, false);
            }
            return go;
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
        {
            // Every instance field is copied here, private ones and dictionaries too; Unity's
            // Instantiate carries over only serialized fields, so in a Unity clone a private field
            // without SerializeField keeps its initial value.
            for (var t = type; t != null && t != typeof(object) && !IsEngineBase(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = CopyValue(f.GetValue(src), map);
                    if (v != Skip) f.SetValue(dst, v);
                }
        }

        /// <summary>Unity objects are remapped into the clone; lists, arrays, dictionaries and [Serializable] classes
        /// are copied; other references (delegates, plain classes) keep the new component's own initial value.</summary>
        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object mapped;
            if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
            var t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Delegate) return Skip;
            if (map.TryGetValue(v, out mapped)) return mapped;
            if (v is Array)
            {
                var a = (Array)v;
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = copy;
                for (int i = 0; i < a.Length; i++) copy.SetValue(Item(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = (IList)Activator.CreateInstance(t);
                map[v] = copy;
                foreach (var item in (IList)v) copy.Add(Item(item, map));
                return copy;
            }
            if (v is IDictionary && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = (IDictionary)Activator.CreateInstance(t);
                map[v] = copy;
                foreach (DictionaryEntry e in (IDictionary)v) copy[Item(e.Key, map)] = Item(e.Value, map);
                return copy;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
            {
                var copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                map[v] = copy;
                CopyFields(v, copy, t, map);
                return copy;
            }
            return Skip;
        }

        static object Item(object v, Dictionary<object, object> map)
        {
            var c = CopyValue(v, map);
            return c == Skip ? v : c;
        }
    }
}
