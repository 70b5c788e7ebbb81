// Stand-in of the Unity engine for running the game without it: the host API, the only
// non-Unity members, through which the start program (player/) and the tests drive the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        public static float FrameStep = 0.02f;                 // real seconds per frame
        public static RuntimePlatform Platform = RuntimePlatform.WindowsPlayer;
        public static bool Quiet;                               // true = do not echo the log to Console
        public static readonly List<string> LogLines = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static event Action<string> ExternalEvaluated;
        public static event Action<string, object[]> ExternalCalled;

        static string prefsPath;
        // PlayerPrefs file (null = memory only); setting it loads the prefs from the file.
        public static string PrefsPath { internal get => prefsPath; set { prefsPath = value; PlayerPrefs.Load(); } }

        // Destroys every scene object (DontDestroyOnLoad ones too), resets time, input, logs and
        // errors, reloads PlayerPrefs from PrefsPath. Registered levels are kept.
        public static void Reset()
        {
            Scene.Reset();
            Time.now = 0; Time.deltaT = 0; Time.timeScale = 1;
            Input.Clear();
            LogLines.Clear(); Errors.Clear();
            PlayerPrefs.Load();
        }

        public static void RegisterLevel(int index, string name, Action build) => Scene.levels[index] = (name, build);
        public static void LoadLevel(int index) => Scene.LoadLevelNow(index);

        public static void Frame() => Scene.Frame();
        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds / FrameStep);
            for (int i = 0; i < n; i++) Frame();
        }

        // The host's AddComponent. An engine component of a kind already on the object is not
        // doubled: the existing one is returned. A collider attached here takes part in physics.
        public static T Attach<T>(GameObject go) where T : Component => (T)Attach(go, typeof(T));
        internal static Component Attach(GameObject go, Type type)
        {
            Component c = null;
            var blank = Scene.BlankType(type);
            if (type == typeof(Transform)) return go.tr;
            if (blank != null)
                foreach (var e in go.components) if (!e.destroyed && e.GetType() == blank) { c = e; break; }
            c ??= go.AddComponent((Component)Activator.CreateInstance(blank ?? type, true));
            if (c is Collider col) col.physical = true;
            return c;
        }

        // A root object that is not in the scene: an asset to Instantiate.
        public static GameObject Prefab(string name) => new GameObject(name, false);

        // A new object under parent (or a scene root when parent is null), at local 0, scale 1.
        public static GameObject Create(string name, GameObject parent)
        {
            if (parent == null) return new GameObject(name);
            var go = new GameObject(name, false);
            go.tr.parentT = parent.tr;
            parent.tr.children.Add(go.tr);
            if (parent.inScene) Scene.SetInScene(go, true);
            return go;
        }

        public static void SetLayer(GameObject go, int layer) => go.layer = layer;
        public static bool IsActive(GameObject go) => go != null && go.active;

        public static void SetMouse(float x, float y, bool down) { Input.mouse = new Vector3(x, y, 0); Input.button = down; }
        internal static void SetKey(KeyCode key, bool down) { if (down) Input.keys.Add(key); else Input.keys.Remove(key); }
        public static void SetKey(string key, bool down) { if (Input.Key(key, out var k)) SetKey(k, down); }
        public static void SetAcceleration(Vector3 a) => Input.accel = a;
        public static void SetScreen(int width, int height) { Screen.w = width; Screen.h = height; }

        // The application goes to the background (true) or comes back (false): OnApplicationPause.
        public static void Pause(bool paused) => Scene.SendPause(paused);

        public static void Log(string line)
        {
            LogLines.Add(line);
            if (!Quiet) Console.Out.WriteLine(line);
        }

        // All active, non-destroyed scene objects.
        public static IEnumerable<GameObject> SceneObjects()
        {
            foreach (var go in Scene.objects.ToArray())
                if (go.indexed && go.active && !go.destroyed) yield return go;
        }

        internal static void RaiseExternalCalled(string name, object[] args) => ExternalCalled?.Invoke(name, args);
        internal static void RaiseExternalEvaluated(string script) => ExternalEvaluated?.Invoke(script);
    }
}
