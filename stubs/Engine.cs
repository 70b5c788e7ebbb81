// Stand-in of the Unity engine for running the game without it: the scene registry, the frame
// loop (Start, FixedUpdate, collisions, Update, coroutines, animation, LateUpdate, OnGUI), message
// calls by name, Instantiate/Destroy and level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        // ---- registry ----
        internal static readonly List<GameObject> objects = new List<GameObject>();   // scene objects in creation order (compacted lazily)
        internal static readonly Dictionary<string, List<GameObject>> byName = new Dictionary<string, List<GameObject>>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Animation> animations = new List<Animation>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        static bool dirty;
        internal static int frameCount;

        internal static void Index(GameObject go)
        {
            if (go.indexed || go.destroyed) return;
            go.indexed = true;
            if (!go.listed) { go.listed = true; objects.Add(go); }
            if (!byName.TryGetValue(go.name, out var l)) byName[go.name] = l = new List<GameObject>();
            l.Add(go);
        }

        internal static void Unindex(GameObject go)
        {
            if (!go.indexed) return;
            go.indexed = false; dirty = true;
            if (byName.TryGetValue(go.name, out var l)) l.Remove(go);
        }

        internal static void SetInScene(GameObject go, bool inScene)
        {
            go.inScene = inScene;
            if (inScene) Index(go); else Unindex(go);
            foreach (var c in go.tr.children) SetInScene(c.go, inScene);
        }

        internal static void Track(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            else if (c is Animation a) animations.Add(a);
            else if (c is Collider col) colliders.Add(col);
        }

        static readonly Assembly engine = typeof(Scene).Assembly;

        // The engine component made blank when a lookup finds none; null for game types.
        internal static Type BlankType(Type t)
        {
            if (t.Assembly != engine || !typeof(Component).IsAssignableFrom(t)) return null;
            if (t == typeof(Renderer)) return typeof(MeshRenderer);
            if (t == typeof(Collider)) return typeof(BoxCollider);
            if (t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform)) return null;
            return t;
        }

        internal static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            bool anchored = path[0] == '/';
            var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || !byName.TryGetValue(parts[0], out var list)) return null;
            GameObject first = null;
            foreach (var go in list)
            {
                if (go.destroyed || !go.active || !go.inScene || (anchored && go.tr.parentT != null)) continue;
                if (parts.Length == 1) return go;
                first ??= go;
                var t = go.tr.FindPath(parts, 1, false);
                if (t != null) return t.go;
            }
            return first?.tr.FindPath(parts, 1, true).go;
        }

        // ---- message methods, called by name ----
        internal sealed class Msgs
        {
            /// <summary>
            /// Awake, OnEnable, OnDisable, OnDestroy, the trigger messages and OnCollisionExit are
            /// not looked up, so scripts that define them get no call here, unlike in Unity.
            /// </summary>
            internal MethodInfo Start, Update, FixedUpdate, LateUpdate, OnGUI, OnCollisionEnter, OnCollisionStay, OnLevelWasLoaded, OnApplicationPause;
        }
        static readonly Dictionary<Type, Msgs> msgCache = new Dictionary<Type, Msgs>();

        internal static Msgs MsgsOf(Type type)
        {
            if (msgCache.TryGetValue(type, out var m)) return m;
            m = new Msgs
            {
                Start = Method(type, "Start"), Update = Method(type, "Update"), FixedUpdate = Method(type, "FixedUpdate"),
                LateUpdate = Method(type, "LateUpdate"), OnGUI = Method(type, "OnGUI"),
                OnCollisionEnter = Method(type, "OnCollisionEnter", typeof(Collision)), OnCollisionStay = Method(type, "OnCollisionStay", typeof(Collision)),
                OnLevelWasLoaded = Method(type, "OnLevelWasLoaded"),
                OnApplicationPause = Method(type, "OnApplicationPause", typeof(bool)),
            };
            msgCache[type] = m;
            return m;
        }

        static MethodInfo Method(Type type, string name, params Type[] args)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                if (mi != null) return mi;
            }
            return null;
        }

        internal static void Call(MonoBehaviour b, MethodInfo m, params object[] args)
        {
            if (m == null) return;
            try
            {
                var r = m.Invoke(b, args.Length == 0 ? null : args);
                if (r is IEnumerator e) StartCoroutine(b, e);
            }
            catch (Exception ex) { Report(ex, b.GetType().Name + "." + m.Name); }
        }

        internal static void Report(Exception ex, string where)
        {
            while (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
            string at = "";
            var st = new System.Diagnostics.StackTrace(ex, true);
            foreach (var f in st.GetFrames())
            {
                var mb = f.GetMethod();
                if (mb?.DeclaringType == null || mb.DeclaringType.Assembly == engine || mb.DeclaringType.Assembly == typeof(object).Assembly) continue;
                at = " at " + mb.DeclaringType.FullName + "." + mb.Name + (f.GetFileName() != null ? " (" + System.IO.Path.GetFileName(f.GetFileName()) + ":" + f.GetFileLineNumber() + ")" : "");
                break;
            }
            var line = "Exception in " + where + ": " + ex.GetType().Name + ": " + ex.Message + at;
            Host.Errors.Add(line);
            Host.Log(line);
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.go.active && b.go.inScene && !b.go.destroyed;

        internal static void RunStarts()
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (b.started || !b.enabled || !Live(b)) continue;
                b.started = true;
                Call(b, b.Msgs.Start);
            }
        }

        static void Send(Func<Msgs, MethodInfo> pick, bool needStarted = true, bool needEnabled = true, params object[] args)
        {
            foreach (var b in behaviours.ToArray())
            {
                if ((needStarted && !b.started) || (needEnabled && !b.enabled) || !Live(b)) continue;
                var m = pick(b.Msgs);
                if (m != null) Call(b, m, args);
            }
        }

        // ---- frame loop ----
        static double fixedAcc;

        internal static void Frame()
        {
            float dt = Host.FrameStep * Time.timeScale;
            Time.deltaT = dt; Time.now += dt; frameCount++;
            Input.BeginFrame();
            RunStarts();
            fixedAcc += dt;
            while (fixedAcc >= Time.fixedDeltaTime - 1e-6)
            {
                fixedAcc -= Time.fixedDeltaTime;
                Time.inFixed = true;
                try { Send(m => m.FixedUpdate); Physics.Step(); } finally { Time.inFixed = false; }
                RunStarts();
            }
            RunStarts();
            Send(m => m.Update);
            RunCoroutines();
            foreach (var a in animations.ToArray())
                if (!a.destroyed && a.enabled && a.go.active && a.go.inScene) a.Advance(dt);
            RunStarts();
            Send(m => m.LateUpdate);
            // OnGUI is sent once per frame here, so GUI.Button sees one pass; Unity sends OnGUI
            // for each GUI event, such as layout, repaint and each input event.
            Send(m => m.OnGUI);
            EndOfFrame();
        }

        internal static void SendPause(bool paused) => Send(m => m.OnApplicationPause, false, false, paused);

        // ---- coroutines ----
        sealed class Co { internal MonoBehaviour owner; internal IEnumerator it; internal object wait; internal int frame; internal bool done; }
        static readonly List<Co> coroutines = new List<Co>();

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator it)
        {
            if (it == null) return null;
            var co = new Co { owner = owner, it = it, frame = frameCount };
            coroutines.Add(co);
            Step(co);
            return new Coroutine();
        }

        static void Step(Co co)
        {
            try { if (co.it.MoveNext()) co.wait = co.it.Current; else co.done = true; }
            catch (Exception ex) { co.done = true; Report(ex, co.owner.GetType().Name + " coroutine"); }
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || co.owner.go.destroyed) { co.done = true; continue; }
                // A coroutine on an inactive object only pauses here and resumes when the object
                // is active again; Unity stops coroutines when their GameObject is deactivated.
                if (!co.owner.go.active || co.frame == frameCount) continue;
                // Only an unfinished AsyncOperation holds a coroutine back. Any other yielded
                // value, a WaitForSeconds or a nested coroutine included, waits just one frame
                // here, while Unity waits out the time or the nested routine.
                if (co.wait is AsyncOperation op && !op.isDone) continue;
                co.frame = frameCount;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- destroy ----
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<(Object obj, double due)> delayed = new List<(Object, double)>();

        internal static void Destroy(Object obj, float delay)
        {
            if ((object)obj == null || obj.destroyed) return;
            if (delay > 0) delayed.Add((obj, Time.now + delay)); else toDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    go.tr.parentT?.children.Remove(go.tr);
                    go.tr.parentT = null;
                    DestroyTree(go);
                    break;
                case Transform t:
                    Debug.Log("Can't destroy Transform component of '" + t.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                    break;
                case Component c:
                    c.destroyed = true; dirty = true;
                    c.go?.components.Remove(c);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        static void DestroyTree(GameObject go)
        {
            go.destroyed = true; dirty = true;
            Unindex(go);
            foreach (var c in go.components) c.destroyed = true;
            foreach (var ch in go.tr.children) DestroyTree(ch.go);
        }

        static void Compact()
        {
            if (!dirty) return;
            dirty = false;
            objects.RemoveAll(o => { if (o.indexed) return false; o.listed = false; return true; });
            behaviours.RemoveAll(b => b.destroyed);
            animations.RemoveAll(a => a.destroyed);
            colliders.RemoveAll(c => c.destroyed);
        }

        static void EndOfFrame()
        {
            var now = toDestroy.ToArray(); toDestroy.Clear();
            foreach (var o in now) DestroyNow(o);
            if (delayed.Count > 0)
            {
                var due = delayed.FindAll(d => d.due <= Time.now + 1e-6);
                delayed.RemoveAll(d => d.due <= Time.now + 1e-6);
                foreach (var d in due) DestroyNow(d.obj);
            }
            if (pendingLoad >= 0)
            {
                int index = pendingLoad; var ops = pendingOps.ToArray();
                pendingLoad = -1; pendingOps.Clear();
                LoadLevelNow(index);
                foreach (var op in ops) op.isDone = true;
            }
            Compact();
            Input.EndFrame();
        }

        // ---- levels ----
        internal static readonly Dictionary<int, (string name, Action build)> levels = new Dictionary<int, (string, Action)>();
        static int pendingLoad = -1;
        static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();   // done when the (last requested) load is done

        internal static int LevelIndex(string name)
        {
            foreach (var kv in levels) if (kv.Value.name == name) return kv.Key;
            return -1;
        }

        internal static AsyncOperation RequestLoad(int index, bool async)
        {
            if (!levels.ContainsKey(index))
            {
                Debug.Log("Level '" + index + "' couldn't be loaded because it has not been registered by the host.");
                return null;
            }
            pendingLoad = index;
            var op = async ? new AsyncOperation() : null;
            if (op != null) pendingOps.Add(op);
            return op;
        }

        internal static void LoadLevelNow(int index)
        {
            if (!levels.TryGetValue(index, out var level)) { Debug.Log("Level '" + index + "' is not registered."); return; }
            foreach (var go in objects.ToArray())
                if (go.indexed && go.tr.parentT == null && !go.keep) DestroyTree(go);
            toDestroy.Clear();
            Compact();
            Application.level = index; Application.levelName = level.name;
            try { level.build?.Invoke(); } catch (Exception ex) { Report(ex, "level " + index + " builder"); }
            Send(m => m.OnLevelWasLoaded, false, false);
        }

        internal static void Reset()
        {
            foreach (var go in objects.ToArray()) if (go.indexed) DestroyTree(go);
            dirty = true; Compact();
            behaviours.Clear(); animations.Clear(); colliders.Clear(); coroutines.Clear();
            toDestroy.Clear(); delayed.Clear(); pendingLoad = -1; pendingOps.Clear();
            Physics.contacts.Clear();
            frameCount = 0; fixedAcc = 0;
            Application.level = 0; Application.levelName = "";
        }

        // ---- Instantiate: deep clone of a GameObject tree, references into the tree remapped ----
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
        {
            if ((object)original == null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.go;
            if ((object)src == null) return original.CloneAsset();
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            var root = CloneTree(src, map, pairs);
            foreach (var (from, to) in pairs)
            {
                // Every instance field is copied, private ones included, and only Objects and
                // one-dimensional arrays have their references into the tree remapped. Unity
                // copies only serialized fields, so private non-serialized fields start at their
                // defaults in a Unity clone.
                foreach (var f in Fields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
                if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            }
            foreach (var (_, to) in pairs) to.OnCloned();
            root.name = src.name + "(Clone)";
            root.tr.lp = pos ?? src.tr.position;
            root.tr.lr = (rot ?? src.tr.rotation).Fixed();
            SetInScene(root, true);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, false) { active = src.active, layer = src.layer };
            map[src] = go; map[src.tr] = go.tr;
            go.tr.lp = src.tr.lp; go.tr.lr = src.tr.lr; go.tr.ls = src.tr.ls;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy;
                try { copy = (Component)Activator.CreateInstance(c.GetType(), true); }
                catch { copy = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(c.GetType()); }
                map[c] = copy; pairs.Add((c, copy));
                go.AddComponent(copy);
            }
            foreach (var ch in src.tr.children)
            {
                if (ch.destroyed) continue;
                var cc = CloneTree(ch.go, map, pairs);
                cc.tr.parentT = go.tr; go.tr.children.Add(cc.tr);
            }
            return go;
        }

        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return fieldCache[type] = list.ToArray();
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
            if (v is Array a && a.Rank == 1)
            {
                var copy = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++)
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var ce)) copy.SetValue(ce, i);
                return copy;
            }
            return v;
        }
    }
}
