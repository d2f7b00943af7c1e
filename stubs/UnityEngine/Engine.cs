// Stand-in for the Unity engine's player loop: not Unity's code, a plain in-process replacement.
// The host (play/ or a test) builds objects, then calls Engine.Frame/Run; Engine.Prefab marks a
// host-made object as a prefab asset; Engine.Reset clears everything for the next test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the scene's objects in one list and drives them frame by frame. Scripts the host adds
    /// wait in pendingAwake until Build or the next Frame wakes them, while Instantiate wakes the
    /// copies at once. Each Frame then runs Start, 0.02 s fixed steps with Physics2D, Update,
    /// coroutines and due Invoke calls, LateUpdate, and finally the destroys that have come due.
    /// Messages are sent by name through reflection, and each lookup by type, name and argument
    /// count is cached, including a miss. Each coroutine is a stack of iterators on its owner,
    /// resumed by time, by another coroutine finishing, or on a later frame.
    /// </summary>
    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float wakeAt = -1f;
        internal int frame;
        internal Coroutine waitFor;
        internal bool done;
    }

    public static class Engine
    {
        static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static float fixedAccum;
        internal static bool inFixed;


        internal static IEnumerable<GameObject> Live() => all.Where(g => !g.destroyed).ToList();
        internal static IEnumerable<T> LiveComponents<T>() where T : Component
            => all.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed).ToList();

        internal static void Register(GameObject go) => all.Add(go);

        internal static GameObject GameObjectOf(Object o) => o is GameObject g ? g : (o as Component)?.gameObject;

        // ---------- messages ----------
        internal static MethodInfo FindMethod(Type t, string name, int args)
        {
            var key = (t, name, args);
            if (methods.TryGetValue(key, out MethodInfo m)) return m;
            for (Type x = t; x != null && x != typeof(MonoBehaviour) && m == null; x = x.BaseType)
                m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args);
            if (m == null && args == 1) m = FindMethod(t, name, 0);
            methods[key] = m;
            return m;
        }

        internal static void Send(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, arg == null ? 0 : 1);
            if (m == null) return;
            object r;
            try { r = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Report(mb, name, e.InnerException); return; }
            if (r is IEnumerator e2) StartRoutine(mb, e2);
        }

        /// <summary>As in Unity, a script's exception is logged and the frame goes on; each
        /// different error is written once to the error stream.</summary>
        static void Report(MonoBehaviour mb, string method, Exception e)
        {
            string what = mb.GetType().Name + "." + method + ": " + e.GetType().Name + ": " + e.Message;
            // Unity logs every throw, but this stub writes only the first occurrence of each
            // distinct type, method and message.
            if (reported.Add(what)) Console.Error.WriteLine(what);
        }
        static readonly HashSet<string> reported = new HashSet<string>();

        /// <summary>Sends a message to every enabled script on an object (collision and trigger messages).</summary>
        internal static void SendToObject(GameObject go, string name, object arg)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed && mb.enabled) Send(mb, name, arg);
        }

        // ---------- life cycle ----------
        /// <summary>A new script wakes at once when Instantiate made it, else (host-built) at the
        /// end of the scene's build or at the next frame, once the host has wired its fields.</summary>
        internal static void Added(Component c, bool now = false)
        {
            if (c is MonoBehaviour mb && !c.gameObject.prefab)
            {
                if (now) Wake(mb);
                else pendingAwake.Add(mb);
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Send(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        static void FlushAwake()
        {
            while (pendingAwake.Count > 0)
            {
                var list = pendingAwake.ToList();
                pendingAwake.Clear();
                foreach (MonoBehaviour mb in list) Wake(mb); // inactive ones wake when activated
            }
        }

        static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.children.ToList().SelectMany(Tree));
        // the object and those below it that follow its activity (not below an inactive child)
        static IEnumerable<Transform> ActiveTree(Transform t)
            => new[] { t }.Concat(t.children.Where(c => c.gameObject.activeSelf).ToList().SelectMany(ActiveTree));

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (go.prefab || wasActive == now) return;
            foreach (Transform t in ActiveTree(go.transform))
            {
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (now)
                    {
                        if (!mb.awoken) Wake(mb);
                        else if (mb.enabled) Send(mb, "OnEnable");
                    }
                    else if (mb.awoken)
                    {
                        foreach (Coroutine c in mb.routines) c.done = true;
                        invokes.RemoveAll(i => i.mb == mb);
                        if (mb.enabled) Send(mb, "OnDisable");
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.awoken && mb.gameObject.activeInHierarchy)
                Send(mb, b.enabled ? "OnEnable" : "OnDisable");
        }

        // ---------- coroutines and invokes ----------
        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine)
        {
            var c = new Coroutine { owner = mb, method = MethodName(routine) };
            c.stack.Push(routine);
            mb.routines.Add(c);
            Step(c);
            return c;
        }

        static string MethodName(IEnumerator e)
        {
            string n = e.GetType().Name; // compiler names the iterator "<name>d__N"
            int a = n.IndexOf('<'), b = n.IndexOf('>');
            return a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n;
        }

        static void Step(Coroutine c)
        {
            c.frame = Time.frameCount; // a routine that yields resumes on a later frame
            while (!c.done)
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; break; }
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(c.owner, c.method, e); c.done = true; break; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is WaitForSeconds w) { c.wakeAt = Time.time + w.seconds; return; }
                if (y is Coroutine other) { c.waitFor = other; return; }
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wakeAt = -1;
                return;
            }
            c.owner.routines.Remove(c);
        }

        static void RunRoutines()
        {
            foreach (MonoBehaviour mb in all.Where(g => !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                foreach (Coroutine c in mb.routines.ToList())
                {
                    if (c.done) { mb.routines.Remove(c); continue; }
                    if (c.frame == Time.frameCount) continue;
                    if (c.waitFor != null) { if (!c.waitFor.done) continue; c.waitFor = null; }
                    else if (c.wakeAt >= 0 && Time.time < c.wakeAt - 1e-5f) continue;
                    Step(c);
                }
            foreach (var inv in invokes.Where(i => Time.time >= i.at - 1e-5f).ToList())
            {
                invokes.Remove(inv);
                if (!inv.mb.destroyed) Send(inv.mb, inv.method);
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float t) => invokes.Add((mb, method, Time.time + t));

        // ---------- destroy ----------
        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            doomed.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform ch in go.transform.children.ToList()) DestroyNow(ch.gameObject);
                bool was = go.activeInHierarchy;
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (was && mb.awoken && mb.enabled) Send(mb, "OnDisable");
                    if (mb.awoken) Send(mb, "OnDestroy");
                }
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.parentT?.children.Remove(go.transform);
                go.destroyed = true;
                all.Remove(go);
                invokes.RemoveAll(i => i.mb.gameObject == go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable");
                    Send(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // ---------- instantiate ----------
        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject src = GameObjectOf(original);
            if (src == null) throw new ArgumentException("Instantiate: the object is null");
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(src, map);
            foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
            copy.name = src.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Transform t in Tree(copy.transform)) all.Add(t.gameObject);
            foreach (Transform t in Tree(copy.transform))
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Added(mb, true);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true) { tag = src.tag, layer = src.layer, activeSelfFlag = src.activeSelfFlag };
            map[src] = go;
            foreach (Component c in src.components.Where(c => !c.destroyed))
            {
                Component cc = c.CloneFor(go);
                cc.destroyed = false;
                go.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform ch in src.transform.children)
            {
                GameObject cg = CloneTree(ch.gameObject, map);
                cg.transform.parentT = go.transform;
                go.transform.children.Add(cg.transform);
            }
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
                    else if (v is Array arr && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        var copy = (Array)arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object ne)) copy.SetValue(ne, i);
                        f.SetValue(c, copy);
                    }
                }
        }

        // ---------- the host's calls ----------
        /// <summary>Turns a host-made object into a prefab asset: outside the scene, no messages.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (Transform t in Tree(go.transform))
            {
                t.gameObject.prefab = true;
                all.Remove(t.gameObject);
                foreach (Component c in t.gameObject.components) pendingAwake.Remove(c as MonoBehaviour);
            }
            return go;
        }

        /// <summary>Runs one frame: a scene load asked between frames, Awake of new objects, Start, fixed steps, Update, coroutines,
        /// LateUpdate, then destroys and scene loads.</summary>
        public static void Frame(float dt = 1f / 60f)
        {
            SceneManagement.SceneManager.LoadPending(); // a load the host asked for between frames
            FlushAwake();
            Photon.Pun.PhotonNetwork.Tick();
            float scaled = dt * Time.timeScale;
            Time.deltaTime = scaled;
            Time.frameCount++;
            foreach (MonoBehaviour mb in Scripts())
                if (!mb.started && mb.awoken) { mb.started = true; Send(mb, "Start"); }
            fixedAccum += scaled;
            // Unlike Unity, which caps a frame's fixed steps with Time.maximumDeltaTime, this loop
            // runs as many steps as the accumulated time allows. At the default 1/60 s frame this
            // comes to five steps in every six frames: the first frame holds 0.0167 and runs none,
            // then five frames each run one step.
            while (Time.timeScale > 0 && fixedAccum >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccum -= Time.fixedDeltaTime;
                inFixed = true;
                foreach (MonoBehaviour mb in Scripts()) if (mb.started) Send(mb, "FixedUpdate");
                Physics2D.Step();
                inFixed = false;
            }
            Time.time += scaled;
            // Animators advance before Update here, so a script reading normalizedTime in Update
            // already sees this frame's time; Unity evaluates animation after Update and
            // coroutines.
            foreach (Animator a in LiveComponents<Animator>()) if (a.enabled) a.Advance(scaled);
            foreach (MonoBehaviour mb in Scripts()) if (mb.started) Send(mb, "Update");
            RunRoutines();
            foreach (MonoBehaviour mb in Scripts()) if (mb.started) Send(mb, "LateUpdate");
            Input.EndFrame();
            foreach (var d in doomed.Where(d => Time.time >= d.at - 1e-5f).ToList()) { doomed.Remove(d); DestroyNow(d.obj); }
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>Runs frames of dt for the given number of seconds of real time.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            int n = (int)Math.Round(seconds / dt);
            for (int i = 0; i < n; i++) Frame(dt);
        }

        static List<MonoBehaviour> Scripts()
            => all.Where(g => !g.destroyed && g.activeInHierarchy)
                  .SelectMany(g => g.components.OfType<MonoBehaviour>())
                  .Where(mb => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy).ToList();

        /// <summary>Destroys every object not kept by DontDestroyOnLoad (a scene change).</summary>
        internal static void UnloadScene()
        {
            foreach (GameObject go in all.Where(g => !g.destroyed && g.transform.parentT == null && !g.kept).ToList()) DestroyNow(go);
            doomed.RemoveAll(d => d.obj.destroyed);
        }

        internal static void Build(Action build)
        {
            build?.Invoke();
            FlushAwake();
        }

        /// <summary>Clears every object, scene, PlayerPrefs entry, input and timer.</summary>
        public static void Reset()
        {
            foreach (GameObject go in all.ToList()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            all.Clear(); pendingAwake.Clear(); doomed.Clear(); invokes.Clear(); reported.Clear();
            fixedAccum = 0;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            SceneManagement.SceneManager.Reset();
            Physics2D.Reset();
            Photon.Pun.PhotonNetwork.Reset();
        }
    }
}
