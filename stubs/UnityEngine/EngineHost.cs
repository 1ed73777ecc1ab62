// Stand-in for the Unity engine: the player loop, lifecycle, coroutines, Invoke, Destroy, Instantiate and the host-only API (EngineHost).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    // Host-only: not part of Unity. Tests and the program's entry point drive the engine through it.
    public static partial class EngineHost
    {
        internal sealed class Invocation { public MonoBehaviour owner; public string method; public double due; }

        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> s_PendingDestroy = new List<KeyValuePair<Object, double>>();
        internal static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        internal static readonly List<AsyncOperation> s_SceneOps = new List<AsyncOperation>();
        static string s_PendingScene;
        static bool s_InFrame;
        static double s_FixedAcc;

        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static Exception LastException;
        public static bool ThrowOnException;
        public static readonly List<string> AudioPlays = new List<string>();
        public static string ActiveSceneName { get; internal set; } = "";

        // ---------- frame loop ----------
        public static void RunFrame(float dt)
        {
            if (s_InFrame) throw new InvalidOperationException("RunFrame called from inside a frame");
            int before = Exceptions.Count;
            s_InFrame = true;
            try
            {
                Time.frameCount++;
                Time.unscaledDeltaTime = dt;
                float scaled = dt * Time.timeScale;
                Time.deltaTime = scaled;
                Time.time += scaled;
                Input.BeginFrame();
                StepSceneOps();
                RunStarts();
                s_FixedAcc += scaled;
                // At most 50 fixed steps run per frame, and any time left over stays in s_FixedAcc
                // for later frames, so a long frame keeps catching up afterwards; Unity instead
                // limits catch-up with Time.maximumDeltaTime and drops the excess.
                for (int n = 0; Time.fixedDeltaTime > 0 && s_FixedAcc >= Time.fixedDeltaTime - 1e-6 && n < 50; n++)
                {
                    s_FixedAcc -= Time.fixedDeltaTime;
                    Time.deltaTime = Time.fixedDeltaTime;
                    CallAll("FixedUpdate");
                }
                Time.deltaTime = scaled;
                CallAll("Update");
                RunInvokes();
                ResumeCoroutines();
                CallAll("LateUpdate");
                if (s_PendingScene != null) { var n = s_PendingScene; s_PendingScene = null; ActivateScene(n); }
                ProcessDestroys();
            }
            finally { s_InFrame = false; }
            // Unity only logs exceptions thrown by scripts and carries on; with ThrowOnException
            // set, the first exception reported during this frame is rethrown here, after the
            // whole frame has run, with its original stack trace kept.
            if (ThrowOnException && Exceptions.Count > before) ExceptionDispatchInfo.Capture(Exceptions[before]).Throw();
        }
        public static void RunFrames(int n, float dt) { for (int i = 0; i < n; i++) RunFrame(dt); }
        public static void RunFor(float seconds, float dt = 0.02f)
        {
            int n = Math.Max(1, (int)Math.Ceiling(seconds / dt - 1e-4));
            RunFrames(n, dt);
        }

        // Destroys everything (without callbacks) and resets time, input, prefs, prefabs and scene.
        public static void Reset()
        {
            foreach (var go in s_Roots.ToArray()) MarkDestroyed(go);
            foreach (var go in s_Prefabs.Values) MarkDestroyed(go);
            s_Roots.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear();
            s_PendingDestroy.Clear(); s_Prefabs.Clear(); s_SceneOps.Clear(); s_PendingScene = null;
            Resources.ClearCache();
            PlayerPrefs.DeleteAll();
            Input.ResetState();
            Time.ResetState();
            s_FixedAcc = 0;
            Screen.ResetState();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            ActiveSceneName = "";
            Exceptions.Clear(); LastException = null; AudioPlays.Clear();
        }

        // ---------- host setters ----------
        public static void SetPrefab(string path, GameObject prefab)
        {
            if (prefab.transform.m_Parent != null) { prefab.transform.m_Parent.m_Children.Remove(prefab.transform); prefab.transform.m_Parent = null; }
            s_Roots.Remove(prefab);
            MakeAsset(prefab);
            prefab.m_ActiveSelf = true;
            s_Prefabs[path] = prefab;
        }
        public static void SetMouseButton(int button, bool down) => Input.SetButton(button, down);
        public static void SetMousePosition(Vector3 position) => Input.mousePosition = position;
        public static void SetKey(KeyCode key, bool down) => Input.SetKey(key, down);
        // Touches stay as set until the host sets them again.
        public static void SetTouches(params Touch[] touches) => Input.s_Touches = touches ?? new Touch[0];
        public static void SetInternetReachability(NetworkReachability r) => Application.internetReachability = r;

        // ---------- errors ----------
        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            LastException = e;
            Debug.LogException(e);
            // Outside RunFrame, with ThrowOnException set, the exception is rethrown at once to
            // the host code that caused it; Unity only logs exceptions thrown from script
            // callbacks.
            if (ThrowOnException && !s_InFrame) ExceptionDispatchInfo.Capture(e).Throw();
        }

        // ---------- reflection ----------
        static readonly Dictionary<(Type, string), MethodInfo> s_Lifecycle = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo Lifecycle(Type t, string name)
        {
            if (s_Lifecycle.TryGetValue((t, name), out var m)) return m;
            for (var b = t; m == null && b != null && b != typeof(MonoBehaviour); b = b.BaseType)
                m = b.GetMethods(AnyInstance).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
            return s_Lifecycle[(t, name)] = m;
        }
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Report(e); return null; }
        }
        static object CallLifecycle(MonoBehaviour mb, string name)
        {
            var m = Lifecycle(mb.GetType(), name);
            return m == null ? null : Call(mb, m, null);
        }
        internal static MethodInfo FindMessageMethod(Type t, string name, object value)
        {
            MethodInfo zero = null, one = null;
            for (var b = t; b != null && b != typeof(object); b = b.BaseType)
                foreach (var m in b.GetMethods(AnyInstance))
                {
                    if (m.Name != name) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == 0 && zero == null) zero = m;
                    else if (ps.Length == 1 && one == null && (value == null || ps[0].ParameterType.IsInstanceOfType(value))) one = m;
                }
            return value != null ? one ?? zero : zero ?? one;
        }
        internal static object CallMessage(object target, MethodInfo m, object value)
        {
            var ps = m.GetParameters();
            if (ps.Length == 0) return Call(target, m, null);
            var pt = ps[0].ParameterType;
            if (value == null && pt.IsValueType) value = Activator.CreateInstance(pt);
            return Call(target, m, new[] { value });
        }
        internal static void SendMessage(GameObject go, string method, object value, SendMessageOptions options)
        {
            int received = 0;
            foreach (var mb in go.GetComponents<MonoBehaviour>())
            {
                if (mb.m_Destroyed) continue;
                var m = FindMessageMethod(mb.GetType(), method, value);
                if (m == null) continue;
                received++;
                CallMessage(mb, m, value);
            }
            if (received == 0 && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        // ---------- lifecycle ----------
        static void Awake(MonoBehaviour mb) { mb.m_Awoken = true; CallLifecycle(mb, "Awake"); }
        static void Enable(MonoBehaviour mb)
        {
            if (mb.m_EnableCalled || mb.m_Destroyed || !mb.m_Enabled) return;
            mb.m_EnableCalled = true;
            CallLifecycle(mb, "OnEnable");
        }
        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_EnableCalled) return;
            mb.m_EnableCalled = false;
            CallLifecycle(mb, "OnDisable");
        }
        internal static void OnEnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.m_Awoken || b.m_GameObject == null || !b.m_GameObject.activeInHierarchy) return;
            if (b.m_Enabled) Enable(mb); else Disable(mb);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
                throw new ArgumentException("AddComponent: '" + type + "' is not a concrete Component type");
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is MonoBehaviour mb && !go.m_IsAsset)
            {
                s_Behaviours.Add(mb);
                if (go.activeInHierarchy) { Awake(mb); if (go.activeInHierarchy) Enable(mb); }
            }
            return c;
        }

        static List<GameObject> Subtree(GameObject go, bool activeOnly)
        {
            var l = new List<GameObject>();
            void Walk(GameObject g)
            {
                if (activeOnly && !g.m_ActiveSelf && !ReferenceEquals(g, go)) return;
                l.Add(g);
                foreach (var c in g.transform.m_Children.ToArray()) Walk(c.gameObject);
            }
            Walk(go);
            return l;
        }
        static IEnumerable<MonoBehaviour> Behaviours(GameObject g) => g.m_Components.OfType<MonoBehaviour>().ToArray();

        static void Activate(GameObject go)
        {
            foreach (var g in Subtree(go, true))
                foreach (var mb in Behaviours(g))
                {
                    if (mb.m_Destroyed || !g.activeInHierarchy) continue;
                    if (!mb.m_Awoken) Awake(mb);
                    if (g.activeInHierarchy) Enable(mb);
                }
        }
        static void Deactivate(GameObject go)
        {
            foreach (var g in Subtree(go, true))
                foreach (var mb in Behaviours(g))
                {
                    Disable(mb);
                    StopCoroutines(mb);
                }
        }
        internal static void SetActive(GameObject go, bool value)
        {
            if (go.m_ActiveSelf == value) return;
            bool was = go.activeInHierarchy;
            go.m_ActiveSelf = value;
            bool now = go.activeInHierarchy;
            if (was != now) { if (now) Activate(go); else Deactivate(go); }
        }

        internal static void SetParent(Transform t, Transform p, bool worldStays)
        {
            if (p == t.m_Parent || (p != null && p.m_Destroyed)) return;
            if (p != null && p.IsChildOf(t)) { Debug.LogError("SetParent: a transform cannot be parented to its own child"); return; }
            var go = t.gameObject;
            bool was = go.activeInHierarchy;
            Vector3 wp = t.position, ws = t.lossyScale; Quaternion wr = t.rotation;
            if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t); else s_Roots.Remove(go);
            t.m_Parent = p;
            if (p != null) p.m_Children.Add(t); else if (!go.m_IsAsset) s_Roots.Add(go);
            if (worldStays)
            {
                t.position = wp; t.rotation = wr;
                var ps = p == null ? Vector3.one : p.lossyScale;
                t.m_LocalScale = new Vector3(ps.x == 0 ? ws.x : ws.x / ps.x, ps.y == 0 ? ws.y : ws.y / ps.y, ps.z == 0 ? ws.z : ws.z / ps.z);
            }
            if (p != null && p.gameObject.m_IsAsset && !go.m_IsAsset) { MakeAsset(go); return; }
            bool now = go.activeInHierarchy;
            if (was != now) { if (now) Activate(go); else Deactivate(go); }
        }

        static void MakeAsset(GameObject go)
        {
            foreach (var g in Subtree(go, false))
            {
                g.m_IsAsset = true;
                foreach (var mb in Behaviours(g)) { s_Behaviours.Remove(mb); StopCoroutines(mb); s_Invokes.RemoveAll(i => (object)i.owner == mb); }
            }
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 20; pass++)
            {
                bool any = false;
                foreach (var mb in s_Behaviours.ToArray())
                {
                    if (mb.m_Started || !mb.m_EnableCalled || mb.m_Destroyed) continue;
                    mb.m_Started = true; any = true;
                    if (CallLifecycle(mb, "Start") is IEnumerator e && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) StartCoroutine(mb, e);
                }
                if (!any) break;
            }
        }
        static void CallAll(string name)
        {
            foreach (var mb in s_Behaviours.ToArray())
                if (mb.m_Started && mb.m_EnableCalled && !mb.m_Destroyed) CallLifecycle(mb, name);
        }

        // ---------- destroy ----------
        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (Object.IsNull(obj)) return;
            s_PendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.time + Math.Max(0, t)));
        }
        static void ProcessDestroys()
        {
            for (int pass = 0; pass < 20; pass++)
            {
                var due = s_PendingDestroy.Where(p => p.Value <= Time.time + 1e-6).ToList();
                if (due.Count == 0) break;
                s_PendingDestroy.RemoveAll(p => p.Value <= Time.time + 1e-6);
                foreach (var p in due) DestroyNow(p.Key);
            }
        }
        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go) { DestroyGameObject(go); return; }
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
            if (obj is Component c)
            {
                if (c is MonoBehaviour mb && !c.m_GameObject.m_IsAsset)
                {
                    if (c.m_GameObject.activeInHierarchy) Disable(mb);
                    if (mb.m_Awoken) CallLifecycle(mb, "OnDestroy");
                    Forget(mb);
                }
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
                return;
            }
            obj.m_Destroyed = true;
        }
        static void DestroyGameObject(GameObject go)
        {
            var all = Subtree(go, false);
            if (!go.m_IsAsset)
            {
                foreach (var g in all) if (g.activeInHierarchy) foreach (var mb in Behaviours(g)) Disable(mb);
                foreach (var g in all) foreach (var mb in Behaviours(g)) if (mb.m_Awoken && !mb.m_Destroyed) CallLifecycle(mb, "OnDestroy");
            }
            if (go.m_Destroyed) return;
            var t = go.transform;
            if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t); else s_Roots.Remove(go);
            foreach (var g in all) MarkDestroyed(g);
        }
        static void MarkDestroyed(GameObject go)
        {
            foreach (var g in Subtree(go, false))
            {
                g.m_Destroyed = true;
                foreach (var c in g.m_Components) { c.m_Destroyed = true; if (c is MonoBehaviour mb) Forget(mb); }
            }
        }
        static void Forget(MonoBehaviour mb)
        {
            s_Behaviours.RemoveAll(x => ReferenceEquals(x, mb));
            StopCoroutines(mb);
            s_Invokes.RemoveAll(i => (object)i.owner == mb);
        }

        // ---------- instantiate ----------
        internal static Object Clone(Object original)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var o = original.CloneShallow();
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var go = CloneTree(srcGo, map);
            foreach (var c in map.Values.OfType<Component>().ToArray())
                if (!(c is Transform)) RemapFields(c, c.GetType(), map, 0);
            go.name = srcGo.name + "(Clone)";
            var t = go.transform; var st = srcGo.transform;
            t.m_LocalPosition = st.position; t.m_LocalRotation = st.rotation; t.m_LocalScale = st.lossyScale;
            s_Roots.Add(go);
            foreach (var g in Subtree(go, false)) s_Behaviours.AddRange(Behaviours(g));
            if (go.activeInHierarchy) Activate(go);
            return original is GameObject ? go : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, false) { tag = src.tag, m_ActiveSelf = src.m_ActiveSelf };
            map[src] = g;
            var t = g.transform; var st = src.transform;
            t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
            map[st] = t;
            foreach (var comp in src.m_Components.Skip(1))
            {
                var c = (Component)comp.CloneShallow();
                c.m_GameObject = g;
                if (c is MonoBehaviour mb) { mb.m_Awoken = mb.m_Started = mb.m_EnableCalled = false; }
                g.m_Components.Add(c);
                map[comp] = c;
            }
            foreach (var ch in st.m_Children)
            {
                var cg = CloneTree(ch.gameObject, map);
                cg.transform.m_Parent = t; t.m_Children.Add(cg.transform);
            }
            return g;
        }

        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static FieldInfo[] FieldsOf(Type t)
        {
            if (s_Fields.TryGetValue(t, out var f)) return f;
            var l = new List<FieldInfo>();
            // Value-type fields are skipped, so an object reference held inside a struct field
            // still points into the original hierarchy after cloning; Unity remaps such references
            // in serialized structs too.
            for (var b = t; b != null && b != typeof(MonoBehaviour) && b != typeof(Behaviour) && b != typeof(Component) && b != typeof(Object) && b != typeof(object); b = b.BaseType)
                l.AddRange(b.GetFields(AnyInstance).Where(x => !x.FieldType.IsValueType && x.FieldType != typeof(string)));
            return s_Fields[t] = l.ToArray();
        }
        static void RemapFields(object obj, Type t, Dictionary<object, object> map, int depth)
        {
            foreach (var f in FieldsOf(t))
            {
                var v = f.GetValue(obj);
                var nv = RemapValue(v, map, depth);
                if (!ReferenceEquals(v, nv)) f.SetValue(obj, nv);
            }
        }
        // Object references inside the copied hierarchy point to the copies; arrays, lists, delegates and
        // [Serializable] objects are copied so the clone does not share them with the original.
        static object RemapValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (map.TryGetValue(v, out var mapped)) return mapped;
            if (v is Object || depth > 6) return v;
            var type = v.GetType();
            object copy;
            if (v is Delegate d)
            {
                // Plain delegates are copied, each target that lies inside the cloned hierarchy
                // swapped for its copy; Unity does not serialize delegates, so its clone does not
                // keep them.
                Delegate r = null;
                foreach (var part in d.GetInvocationList())
                    r = Delegate.Combine(r, part.Target != null && map.TryGetValue(part.Target, out var nt) ? Delegate.CreateDelegate(part.GetType(), nt, part.Method) : part);
                copy = r;
            }
            else if (v is Array a)
            {
                var na = (Array)a.Clone();
                map[v] = na;
                for (int i = 0; i < na.Length; i++) na.SetValue(RemapValue(na.GetValue(i), map, depth + 1), i);
                return na;
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                map[v] = nl;
                foreach (var e in (IList)v) nl.Add(RemapValue(e, map, depth + 1));
                return nl;
            }
            else if (type.Namespace != null && type.Namespace.StartsWith("System"))
            {
                if (!(v is IEnumerable)) return v;
                // A Dictionary, HashSet or other System collection is copied with its entries,
                // which are not remapped; Unity does not serialize these collections, so its clone
                // keeps none of the entries.
                try { copy = Activator.CreateInstance(type, v); } catch { copy = v; }
            }
            else if (Copyable(type))
            {
                // Copies every field of a [Serializable] object, private and [NonSerialized] ones
                // included; Unity's Instantiate copies only the fields its serializer keeps.
                copy = s_MemberwiseClone.Invoke(v, null);
                map[v] = copy;
                RemapFields(copy, type, map, depth + 1);
                return copy;
            }
            else return v;
            map[v] = copy;
            return copy;
        }

        static bool Copyable(Type t)
        {
            if (t.IsDefined(typeof(SerializableAttribute), false)) return true;
            // UnityEvent objects count as copyable, so listeners added with AddListener carry over
            // to the clone; Unity's copy keeps only the persistent listeners set in the Inspector.
            for (var b = t; b != null; b = b.BaseType) if (b.Namespace == "UnityEngine.Events") return true;
            return false;
        }

        // ---------- queries ----------
        internal static IEnumerable<GameObject> LiveGameObjects()
        {
            foreach (var r in s_Roots.ToArray()) foreach (var g in Subtree(r, false)) yield return g;
        }
        internal static IEnumerable<Object> FindObjects(Type type, bool first)
        {
            foreach (var g in LiveGameObjects())
            {
                if (!g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) { yield return g; continue; }
                foreach (var c in g.m_Components.ToArray()) if (type.IsInstanceOfType(c)) { yield return c; if (first) yield break; }
            }
        }
        internal static GameObject FindGameObject(string path)
        {
            bool anchored = path.StartsWith("/");
            var parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            foreach (var g in LiveGameObjects())
            {
                if (g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                var t = g.transform; bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.m_Parent; ok = t != null && t.gameObject.name == parts[i]; }
                if (ok && (!anchored || t.m_Parent == null)) return g;
            }
            return null;
        }

        // ---------- coroutines ----------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.m_Destroyed || owner.gameObject.m_IsAsset || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in s_Coroutines.ToArray()) if (c.m_Owner == (object)owner) Finish(c);
        }
        static void Finish(Coroutine co) { co.m_Done = true; co.m_Stack.Clear(); s_Coroutines.Remove(co); }

        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                var top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Finish(co); Report(e); return; }
                if (co.m_Done) return;
                if (!moved) { co.m_Stack.Pop(); if (co.m_Stack.Count == 0) { Finish(co); return; } continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
                co.m_Wait = y;
                co.m_ReadyFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w) co.m_Until = Time.time + w.m_Seconds;
                return;
            }
        }
        // after Update
        static void ResumeCoroutines()
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy) { Finish(co); continue; }
                var y = co.m_Wait;
                bool ready;
                // Every yielded value other than those tested here, null included, waits one frame
                // and resumes after Update; in Unity a WaitForEndOfFrame or WaitForFixedUpdate
                // resumes at the end of the frame or after a fixed step instead.
                if (Time.frameCount < co.m_ReadyFrame) ready = false;
                else if (y is WaitForSeconds) ready = Time.time >= co.m_Until - 1e-5;
                else if (y is AsyncOperation op) ready = op.isDone;
                else if (y is Coroutine other) ready = other.m_Done;
                else ready = true;
                if (ready) { co.m_Wait = null; Advance(co); }
            }
        }

        // ---------- invoke ----------
        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            if (owner.m_Destroyed) return;
            s_Invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + Math.Max(0, time) });
        }
        static void RunInvokes()
        {
            foreach (var inv in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(inv) || Time.time < inv.due - 1e-5) continue;
                s_Invokes.Remove(inv);
                if (inv.owner.m_Destroyed) continue;
                var m = FindMessageMethod(inv.owner.GetType(), inv.method, null);
                if (m == null || m.GetParameters().Length != 0) { Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called."); continue; }
                Call(inv.owner, m, null);
            }
        }

        // ---------- scenes ----------
        internal static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation { m_SceneName = name };
            s_SceneOps.Add(op);
            return op;
        }
        internal static void LoadScene(string name)
        {
            // Called outside RunFrame the switch happens at once, and inside a frame it happens
            // after that frame's LateUpdate; Unity's LoadScene always completes in a later frame.
            if (s_InFrame) s_PendingScene = name; else ActivateScene(name);
        }
        static void StepSceneOps()
        {
            foreach (var op in s_SceneOps.ToArray())
            {
                if (!op.allowSceneActivation) continue;
                // As in Unity, activation takes a frame after it is allowed.
                if (!op.m_ActivationSeen) { op.m_ActivationSeen = true; continue; }
                s_SceneOps.Remove(op);
                ActivateScene(op.m_SceneName);
                op.isDone = true;
            }
        }
        static void ActivateScene(string name)
        {
            // Switching only destroys the roots not flagged m_DontDestroy and changes the active
            // scene name; no objects of the new scene are created, unlike Unity, which loads the
            // scene's contents.
            foreach (var g in s_Roots.ToArray()) if (!g.m_DontDestroy) DestroyNow(g);
            ActiveSceneName = name;
        }
    }
}
