// Stand-in for the Unity engine's player loop: scene loading, message methods (Awake, OnEnable,
// Start, Update, OnGUI, OnDisable, OnDestroy), Invoke, coroutines, destruction at the end of the
// frame and prefab copies. Not part of Unity's API: the player program (host/) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending { public MonoBehaviour owner; public string method; public float due; }

        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Action> nextFrame = new List<Action>();
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static int building;
        static int pendingScene = -1;

        /// <summary>The step of unscaled time each frame runs (1/30 s).</summary>
        public static float FrameStep = 1f / 30f;
        /// <summary>Set by Application.Quit; the player program ends when it sees it.</summary>
        public static bool QuitRequested;
        /// <summary>Where the game's Resources folder lies.</summary>
        public static string ResourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string GuiClick;
        public static KeyCode? KeyDown;

        public static void Print(string line) => Console.Out.WriteLine(line);

        /// <summary>Registers a scene builder; its build index is the order of registration.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
        public static string SceneName(int index) => index >= 0 && index < scenes.Count ? scenes[index].name : null;

        /// <summary>Builds a prefab for Resources.Load; its objects stay outside the scene.</summary>
        public static void AddPrefab(string path, Func<GameObject> build) => prefabs[path] = Dormant(build);

        internal static GameObject Prefab(string path) => prefabs.TryGetValue(path, out var p) ? p : null;

        /// <summary>Runs a builder with its new objects kept out of the scene (a prefab or asset).</summary>
        public static GameObject Dormant(Func<GameObject> build)
        {
            GameObject go = null;
            Collect(() => go = build());
            return go;
        }

        internal static void Created(GameObject go)
        {
            if (building > 0) { fresh.Add(go); return; }
            go.inWorld = true;
            roots.Add(go);
        }

        /// <summary>Loads a scene now: every root not kept is destroyed, the scene is built and woken.</summary>
        public static void LoadScene(int index)
        {
            // The load happens at once here, while Unity's SceneManager.LoadScene completes only
            // in the next frame; RequestScene defers the load to the end of the current frame
            // instead.
            if (SceneName(index) == null) { Debug.LogError("Scene " + index + " couldn't be loaded"); return; }
            foreach (var go in roots.Where(r => !r.keptOnLoad).ToList()) DestroyNow(go);
            Application.loadedLevel = index;
            Print("Scene loaded: " + SceneName(index));
            var built = Collect(() => scenes[index].build()).Where(g => g.transform.parent == null).ToList();
            roots.AddRange(built);
            foreach (var go in built) SetWorld(go);
            foreach (var go in built) if (go.activeSelf) WakeTree(go);
        }

        static List<GameObject> fresh = new List<GameObject>();

        /// <summary>Runs a builder with its new objects kept out of the scene, and gives them.</summary>
        static List<GameObject> Collect(Action build)
        {
            var saved = fresh;
            fresh = new List<GameObject>();
            building++;
            try { build(); return fresh; } finally { building--; fresh = saved; }
        }

        internal static void RequestScene(int index) => pendingScene = index;

        /// <summary>Puts a new object tree into the scene and wakes it.</summary>
        internal static void Enter(GameObject go)
        {
            SetWorld(go);
            roots.Add(go);
            if (go.activeInHierarchy) WakeTree(go);
        }

        static void SetWorld(GameObject go)
        {
            go.inWorld = true;
            foreach (var mb in go.components.OfType<MonoBehaviour>()) behaviours.Add(mb);
            foreach (Transform c in go.transform) SetWorld(c.gameObject);
        }

        /// <summary>The active objects of the scene, roots in order, each followed by its children.</summary>
        public static IEnumerable<GameObject> ActiveObjects()
        {
            foreach (var r in roots.ToList())
                foreach (var g in Tree(r))
                    if (!g.destroyed) yield return g;
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            if (!go.activeSelf) yield break;
            yield return go;
            foreach (Transform c in go.transform)
                foreach (var g in Tree(c.gameObject)) yield return g;
        }

        internal static void WakeTree(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!go.activeInHierarchy || go.destroyed) return;
                Wake(mb);
            }
            foreach (Transform c in go.transform)
                if (c.gameObject.activeSelf && go.activeInHierarchy) WakeTree(c.gameObject);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.live && mb.gameObject.activeInHierarchy && !mb.destroyed)
            {
                mb.live = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void SleepTree(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Sleep(mb);
            foreach (var co in coroutines.Where(c => c.owner.gameObject == go)) co.done = true;
            foreach (Transform c in go.transform)
                if (c.gameObject.activeSelf) SleepTree(c.gameObject);
        }

        internal static void Sleep(MonoBehaviour mb)
        {
            if (!mb.live) return;
            mb.live = false;
            Call(mb, "OnDisable");
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.inWorld && go.activeInHierarchy) SleepTree(go);
                foreach (var g in All(go))
                {
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                        if (mb.awoken) Call(mb, "OnDestroy");
                    foreach (var c in g.components) c.destroyed = true;
                    g.destroyed = true;
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) { Sleep(mb); if (mb.awoken) Call(mb, "OnDestroy"); }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        static IEnumerable<GameObject> All(GameObject go)
        {
            yield return go;
            foreach (Transform c in go.transform)
                foreach (var g in All(c.gameObject)) yield return g;
        }

        /// <summary>Runs one frame of FrameStep unscaled seconds; act runs in it after Update.</summary>
        public static void Step(Action act = null)
        {
            Time.frameCount++;
            Time.unscaledTime += FrameStep;
            // Each frame advances time by the same fixed step, scaled by timeScale, where Unity
            // measures the real length of the frame; with FrameStep at 1/30 and timeScale 0.5,
            // deltaTime is 1/60.
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            // Frames take no wall-clock time here except while a WWW download is pending, when
            // each frame sleeps for its step.
            if (WWW.pending > 0) System.Threading.Thread.Sleep((int)(FrameStep * 1000));
            var later = nextFrame.ToList();
            nextFrame.Clear();
            foreach (var a in later) a();
            var live = behaviours.Where(b => b.live).ToList();
            foreach (var mb in live) if (mb.live && !mb.started) { mb.started = true; Call(mb, "Start"); }
            foreach (var mb in live) if (mb.live) Call(mb, "Update");
            act?.Invoke();
            RunInvokes();
            RunCoroutines();
            // OnGUI runs once per frame in this stub, while Unity calls it once for each GUI
            // event, layout and repaint at least.
            foreach (var mb in behaviours.Where(b => b.live).ToList()) if (mb.live) Call(mb, "OnGUI");
            GuiClick = null;
            KeyDown = null;
            EndFrame();
        }

        /// <summary>End of the frame: queued destructions, then a requested scene load.</summary>
        static void EndFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var q = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (var o in q) DestroyNow(o);
            }
            behaviours.RemoveAll(b => b.destroyed);
            invokes.RemoveAll(p => p.owner.destroyed);
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            foreach (var op in loads.ToList())
            {
                // Progress rises by 0.3 per frame and stops at 0.9, so an operation reaches 0.9 at
                // its third end of frame and, if activation is allowed, its scene loads at the end
                // of that same frame; Unity's progress follows the real load instead.
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
                if (op.progress >= 0.9f && op.allowSceneActivation) { loads.Remove(op); pendingScene = SceneIndex(op.sceneName); op.progress = 1; op.isDone = true; }
            }
            if (pendingScene >= 0)
            {
                int s = pendingScene;
                pendingScene = -1;
                LoadScene(s);
            }
        }

        static void RunInvokes()
        {
            foreach (var p in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(p);
                if (p.owner.destroyed) continue;
                var m = Method(p.owner.GetType(), p.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
                else Call(p.owner, p.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            if (routine == null) return co;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return co;
            }
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { co.done = true; Report(e, co.owner, "coroutine"); return; }
                if (!more) { co.stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waiting = y;
                co.resumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
            co.done = true;
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed || Time.frameCount < co.resumeFrame) continue;
                if (co.waiting is WaitForSeconds && Time.time < co.resumeAt) continue;
                if (co.waiting is CustomYieldInstruction cy && cy.keepWaiting) continue;
                Advance(co);
            }
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Method(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[key] = m;
        }

        /// <summary>Calls a message method by name on the script's own type, private ones included.</summary>
        internal static object Call(MonoBehaviour mb, string name, object[] args = null)
        {
            args = args ?? new object[0];
            var m = Method(mb.GetType(), name, args.Length);
            if (m == null) return null;
            var ps = m.GetParameters();
            for (int i = 0; i < args.Length; i++)
                if (args[i] != null && !ps[i].ParameterType.IsInstanceOfType(args[i]))
                    args[i] = Convert.ChangeType(args[i], ps[i].ParameterType);
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Report(e.InnerException, mb, name); return null; }
        }

        static void Report(Exception e, MonoBehaviour mb, string where)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message + " in " + mb.GetType().Name + "." + where);
            if (Throw) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
        }

        /// <summary>When set (tests), an exception in a script is rethrown instead of only logged.</summary>
        public static bool Throw;

        /// <summary>A fresh copy of a GameObject tree; references inside the original point inside the copy.</summary>
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Collect(() => copy = Clone(original, map, null));
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component src && !(src is Transform))
                    CopyFields(src, (Component)pair.Value, map);
            return copy;
        }

        static GameObject Clone(GameObject src, Dictionary<Object, Object> map, Transform parent)
        {
            var t = src.transform;
            var go = new GameObject(src.name, t is RectTransform ? new[] { typeof(RectTransform) } : null) { tag = src.tag };
            if (!src.activeSelf) go.SetActive(false);
            map[src] = go;
            map[t] = go.transform;
            go.transform.localPosition = t.localPosition;
            go.transform.localRotation = t.localRotation;
            go.transform.localScale = t.localScale;
            if (t is RectTransform r) ((RectTransform)go.transform).anchoredPosition = r.anchoredPosition;
            if (parent != null) go.transform.parent = parent;
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in t) Clone(child.gameObject, map, go.transform);
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
            // All instance fields are copied, private and non-serialized ones included, with
            // arrays and generic lists copied one level deep; Unity's Instantiate copies only
            // serialized fields and leaves the rest as the constructor set them.
            for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (value is Events.UnityEvent e) return e.Copy(x => Remap(x, map));
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var x in list) copy.Add(Remap(x, map));
                return copy;
            }
            return value;
        }
    }
}
