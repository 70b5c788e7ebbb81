// Stand-in of the Unity engine for running the game without it: time, input (set by the host),
// immediate-mode GUI buttons, screen, application/levels, PlayerPrefs (a file), Debug log, enums.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // IPhonePlayer and Android: the touch platforms that the start's --platform option can play.
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android }
    public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }
    // O: the debug pause key, read by name (Input.GetKeyDown("o")).
    public enum KeyCode { O, X, Z }
    public enum TouchPhase { Ended }
    public enum PlayMode { StopAll }
    public enum QueueMode { CompleteOthers }

    public static class Time
    {
        internal static double now;
        internal static float deltaT;
        internal static bool inFixed;
        static float scale = 1;
        public static float time => (float)now;
        public static float deltaTime => inFixed ? fixedDeltaTime : deltaT;
        /// <summary>
        /// Fixed at 0.02 and read-only in this stub, unlike Unity, where the fixed step can be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale { get => scale; set => scale = Math.Max(0, value); }
    }

    public struct Touch
    {
        Vector2 pos;
        TouchPhase ph;
        public Vector2 position => pos;
        public TouchPhase phase => ph;
    }

    public static class Input
    {
        internal static Vector3 mouse;
        internal static bool button, prevButton, pressValid;
        internal static Vector3 pressGui;             // GUI point (y from the top) of the last press
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), prevKeys = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];
        internal static Vector3 accel;

        public static Vector3 mousePosition => mouse;
        /// <summary>
        /// Only button 0 is ever down in this stub, unlike Unity, which also reports the other
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && Input.button;
        public static bool GetMouseButtonDown(int button) => button == 0 && Input.button && !prevButton;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !prevKeys.Contains(key);
        public static bool GetKeyDown(string name) => Key(name, out var k) && GetKeyDown(k);
        internal static bool Key(string name, out KeyCode k) { k = default; return !string.IsNullOrEmpty(name) && char.IsLetter(name[0]) && Enum.TryParse(name, true, out k); }
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static Vector3 acceleration => accel;

        internal static Vector3 GuiMouse => new Vector3(mouse.x, Screen.height - mouse.y, 0);

        internal static void BeginFrame()
        {
            if (button && !prevButton) { pressGui = GuiMouse; pressValid = true; }
        }
        internal static void EndFrame()
        {
            prevButton = button;
            prevKeys = new HashSet<KeyCode>(keys);
        }
        internal static void Clear()
        {
            mouse = Vector3.zero; button = prevButton = pressValid = false;
            keys.Clear(); prevKeys.Clear(); touches = new Touch[0]; accel = Vector3.zero;
        }
    }

    public class GUIStyleState { }
    public class GUIStyle { public GUIStyleState active { private get; set; } = new GUIStyleState(); }

    /// <summary>
    /// Both buttons ignore their image and style and draw nothing in this stub, unlike Unity, which
    /// draws them.
    /// </summary>
    public static class GUI
    {
        // True in the frame where button 0 was released inside position after being pressed inside it.
        public static bool Button(Rect position, Texture image, GUIStyle style)
            => !Input.button && Input.prevButton && Input.pressValid && position.Contains(Input.GuiMouse) && position.Contains(Input.pressGui);
        // True while button 0 is held inside position.
        public static bool RepeatButton(Rect position, Texture image, GUIStyle style)
            => Input.button && position.Contains(Input.GuiMouse);
    }

    public static class Screen
    {
        internal static int w = 1024, h = 768;
        public static int width => w;
        public static int height => h;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public class AsyncOperation
    {
        internal bool isDone;
        internal AsyncOperation() { }
        /// <summary>
        /// Only 0 or 1 in this stub, unlike Unity, which reports values in between while a level
        /// loads.
        /// </summary>
        public float progress => isDone ? 1 : 0;
    }

    public static class Application
    {
        internal static int level;
        internal static string levelName = "";
        public static RuntimePlatform platform => Host.Platform;
        public static bool isEditor => false;   // a player, never the editor
        public static int loadedLevel => level;
        public static string loadedLevelName => levelName;
        /// <summary>
        /// Setting it has no effect in this stub, unlike Unity, where it caps the frame rate.
        /// </summary>
        public static int targetFrameRate { private get; set; } = -1;

        // Loads happen at the end of the frame.
        public static void LoadLevel(int index) => Scene.RequestLoad(index, false);
        public static void LoadLevel(string name)
        {
            int i = Scene.LevelIndex(name);
            if (i < 0) Debug.Log("Level '" + name + "' couldn't be loaded because it has not been registered by the host.");
            else Scene.RequestLoad(i, false);
        }
        public static AsyncOperation LoadLevelAsync(int index) => Scene.RequestLoad(index, true);

        /// <summary>
        /// Only logged in this stub, unlike Unity, which opens the address.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void ExternalCall(string functionName, params object[] args)
        {
            args ??= new object[0];
            Debug.Log("ExternalCall: " + functionName + " " + string.Join(", ", args));
            Host.RaiseExternalCalled(functionName, args);
        }
        public static void ExternalEval(string script)
        {
            Debug.Log("ExternalEval: " + script);
            Host.RaiseExternalEvaluated(script);
        }
    }

    // Strings kept in memory; Save() writes them all to Host.PrefsPath as one JSON object.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> data = new Dictionary<string, string>();
        public static string GetString(string key) => key != null && data.TryGetValue(key, out var v) ? v : "";
        public static void SetString(string key, string value) => data[key] = value ?? "";
        public static bool HasKey(string key) => key != null && data.ContainsKey(key);
        public static void Save()
        {
            if (Host.PrefsPath == null) return;
            System.IO.File.WriteAllText(Host.PrefsPath, System.Text.Json.JsonSerializer.Serialize(data));
        }
        internal static void Load()
        {
            data = new Dictionary<string, string>();
            var path = Host.PrefsPath;
            if (path == null || !System.IO.File.Exists(path)) return;
            try { data = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(path)) ?? data; }
            catch (Exception ex) { Host.Log("PlayerPrefs: cannot read " + path + ": " + ex.Message); }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log(message == null ? "Null" : message.ToString());
        /// <summary>
        /// An empty body in this stub, unlike Unity, which draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
