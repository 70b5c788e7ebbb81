// The host around the levels: starts the game as a device would (a fresh process: game statics at
// their initial values, prefs read from a file, a platform and a screen), drives it with input, and
// reads back what a player would see. Used by Program and by the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Game
{
	public const int ScreenWidth = 960, ScreenHeight = 640;   // 3:2, the layout the game is tuned for

	static bool hooked;

	// Resets the engine and the game's statics, registers the levels and loads level 0.
	public static void Boot(string prefsPath, RuntimePlatform platform)
	{
		Host.Reset();
		ResetStatics();
		Levels.RegisterAll();
		Host.PrefsPath = prefsPath;
		Host.Platform = platform;
		Host.SetScreen(ScreenWidth, ScreenHeight);
		Point(ScreenWidth / 2f, ScreenHeight / 2f);
		Host.SetAcceleration(Vector3.zero);
		if (!hooked)
		{
			hooked = true;
			Host.ExternalEvaluated += PageEval;
			Host.ExternalCalled += PageCall;
		}
		Host.LoadLevel(Levels.Boot);
	}

	// From a boot: waits for the main menu, then starts world 1 to 3 in endless mode the way the zone
	// select does (Menu_UI_Script.CamMoveFinished: not story mode, Game_Controller_Script.LoadGameLevel
	// set to the world), lets the loading screen run, taps to continue, and returns once the run has
	// started. False if it did not get there.
	public static bool StartWorld(int world)
	{
		if (!RunUntil(() => Application.loadedLevel == Levels.Menu && Game_Controller_Script.Loading_Screen_Status == 0 && Menu_UI_Script.MenuStatus == 0, 10)) return false;
		Game_Controller_Script.Story_Mode = false;
		Menu_UI_Script.ZSM_CurrentWorld = world;
		Game_Controller_Script.LoadGameLevel = world;
		if (!RunUntil(() => Application.loadedLevel == Levels.WorldLevel(world) && Game_Controller_Script.Loading_Screen_Status == 9, 10)) return false;
		Click(ScreenWidth / 2f, ScreenHeight / 2f);
		return RunUntil(() => Game_Controller_Script.Loading_Screen_Status == 0 && !InGame_Script.GamePaused, 5);
	}

	// Runs frames until the condition holds, at most the given seconds.
	public static bool RunUntil(Func<bool> done, float seconds)
	{
		int n = (int)Math.Round(seconds / Host.FrameStep);
		for (int i = 0; i < n && !done(); i++) Host.Frame();
		return done();
	}

	// ---------------------------------------------------------------- input
	public static Vector3 Mouse { get; private set; } = new Vector3(ScreenWidth / 2f, ScreenHeight / 2f, 0);

	// Presses the mouse at a screen point (y from the bottom) for a frame, then releases it there
	// (GUI.Button fires on the release). The pointer stays there, as a mouse does.
	public static void Click(float x, float y)
	{
		Mouse = new Vector3(x, y, 0);
		Host.SetMouse(x, y, true);
		Host.Frame();
		Host.SetMouse(x, y, false);
		Host.Frame();
	}

	// Holds X (jump), Z (boost), O (debug pause) or the mouse button for the given seconds.
	public static void Hold(string key, float seconds)
	{
		bool mouse = key.Equals("mouse", StringComparison.OrdinalIgnoreCase);
		if (!mouse && !Enum.TryParse(key, true, out KeyCode _)) throw new ArgumentException("unknown key " + key);
		if (mouse) Host.SetMouse(Mouse.x, Mouse.y, true); else Host.SetKey(key, true);
		Host.Run(seconds);
		if (mouse) Host.SetMouse(Mouse.x, Mouse.y, false); else Host.SetKey(key, false);
		Host.Frame();
	}

	// Presses at (x1, y1), moves to (x2, y2) in frame steps over the given seconds with the button
	// held, and releases there: the lists scroll by a press that moves.
	public static void Drag(float x1, float y1, float x2, float y2, float seconds)
	{
		int n = Math.Max(1, (int)Math.Round(seconds / Host.FrameStep));
		for (int i = 0; i <= n; i++)
		{
			Mouse = new Vector3(x1 + (x2 - x1) * i / n, y1 + (y2 - y1) * i / n, 0);
			Host.SetMouse(Mouse.x, Mouse.y, true);
			Host.Frame();
		}
		Host.SetMouse(x2, y2, false);
		Host.Frame();
	}

	// Moves the pointer without pressing (the menus sway with it; with mouse controls it steers).
	public static void Point(float x, float y)
	{
		Mouse = new Vector3(x, y, 0);
		Host.SetMouse(x, y, false);
	}

	// Device tilt for the touch platforms: in landscape the game steers with Input.acceleration.y
	// (Controller_Script.GetLeftRight_Input; the menus sway with it too).
	public static void Tilt(float value) { Host.SetAcceleration(new Vector3(0, value, 0)); }

	// ---------------------------------------------------------------- what is on the screen
	// The texts a player would read: active TextMeshes whose renderer is on and whose position is on
	// the screen of the camera that draws them, if it is enabled, and active GUITexts; as "path: text".
	public static List<string> Show()
	{
		var lines = new List<string>();
		foreach (var go in Host.SceneObjects())
			foreach (var c in Components(go))
			{
				if (c is TextMesh tm && tm.text != "" && Visible(go))
					lines.Add(PathOf(go) + ": " + Quote(tm.text));
				else if (c is GUIText gt && gt.enabled && gt.text != "")
					lines.Add(PathOf(go) + " (GUIText): " + Quote(gt.text));
			}
		return lines;
	}

	// Where an active object named name (or ending in the path name) is on the screen, seen by the
	// camera of its hierarchy (the HUD camera for the HUD, else the main camera): the screen point
	// (y from the bottom, as click takes it) and the rect the menus' WhatSize gives it.
	public static string Where(string name)
	{
		var go = FindActive(name);
		if (go == null) return name + ": not found";
		var cam = CameraFor(go);
		if (cam == null) return PathOf(go) + ": no camera";
		var p = cam.WorldToScreenPoint(go.transform.position);
		var s = go.transform.lossyScale * (Screen.height / cam.fieldOfView / (cam.transform.position - go.transform.position).magnitude * 600);
		return string.Format("{0}: screen ({1:F0}, {2:F0}) depth {3:F1} via {4}; button {5:F0}x{6:F0} px; at {7}", PathOf(go), p.x, p.y, p.z, PathOf(cam.gameObject), Math.Abs(s.x), Math.Abs(s.y), go.transform.position);
	}

	// The screen point of an active object (y from the bottom), for clicking it; null if not found.
	public static Vector3? ScreenPoint(string name)
	{
		var go = FindActive(name);
		var cam = go == null ? null : CameraFor(go);
		if (cam == null) return null;
		return cam.WorldToScreenPoint(go.transform.position);
	}

	// Clicks the screen point of an active object; false if there is none.
	public static bool ClickObject(string name)
	{
		var p = ScreenPoint(name);
		if (p == null) return false;
		Click(p.Value.x, p.Value.y);
		return true;
	}

	public static GameObject FindActive(string name)
	{
		foreach (var go in Host.SceneObjects())
			if (go.name == name || (name.Contains('/') && PathOf(go).EndsWith("/" + name.TrimStart('/')))) return go;
		return null;
	}

	public static string PathOf(GameObject go)
	{
		var s = go.name;
		for (var t = go.transform.parent; t != null; t = t.parent) s = t.name + "/" + s;
		return s;
	}

	static string Quote(string s) { return "\"" + s.Replace("\n", "\\n") + "\""; }

	static bool Visible(GameObject go)
	{
		var cam = CameraFor(go);
		if (!go.renderer.enabled || cam == null || !cam.enabled) return false;
		var p = cam.WorldToScreenPoint(go.transform.position);
		return p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}

	static Camera CameraFor(GameObject go)
	{
		var root = go.transform;
		while (root.parent != null) root = root.parent;
		foreach (var t in Descendants(root))
			foreach (var c in Components(t.gameObject))
				if (c is Camera cam && t.name != "Main Camera") return cam;
		return Camera.main;
	}

	static IEnumerable<Transform> Descendants(Transform t)
	{
		yield return t;
		foreach (Transform c in t)
			foreach (var d in Descendants(c)) yield return d;
	}

	// The components an object has, without making blank ones as GetComponent does.
	static readonly FieldInfo componentsField = typeof(GameObject).GetField("components", BindingFlags.Instance | BindingFlags.NonPublic);

	static IEnumerable<Component> Components(GameObject go)
	{
		return ((IEnumerable<Component>)componentsField.GetValue(go)).Where(c => c).ToArray();
	}

	// ---------------------------------------------------------------- the web page (Kongregate)
	// On a web-player platform the page answers Kongregate.cs: initAPI calls back the named method on
	// the named object with the user info, and the stats submissions are logged.
	static bool Web => Host.Platform == RuntimePlatform.OSXWebPlayer || Host.Platform == RuntimePlatform.WindowsWebPlayer;

	static void PageEval(string script)
	{
		if (!Web) return;
		var m = Regex.Match(script, @"initAPI\('([^']*)',\s*'([^']*)'\)");
		if (!m.Success) return;
		var go = GameObject.Find(m.Groups[1].Value);
		var user = "0|Guest|";
		foreach (var c in go == null ? new Component[0] : Components(go))
		{
			var mi = c.GetType().GetMethod(m.Groups[2].Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(object) }, null)
				?? c.GetType().GetMethod(m.Groups[2].Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
			if (mi == null) continue;
			Host.Log("Page: " + m.Groups[1].Value + "." + m.Groups[2].Value + "(\"" + user + "\")");
			mi.Invoke(c, new object[] { user });
			return;
		}
		Host.Log("Page: no " + m.Groups[1].Value + "." + m.Groups[2].Value + " to call back");
	}

	static void PageCall(string name, object[] args)
	{
		if (Web && name == "kongregate.stats.submit")
			Host.Log("Page: Kongregate stat " + string.Join(" = ", args.Select(a => a?.ToString())));
	}

	// ---------------------------------------------------------------- a fresh start
	// The game keeps its state in statics; a new process starts them at their initial values. The
	// first boot records them (arrays copied), and each boot restores them, so that the boots in one
	// process (the tests) each start as a new one.
	static List<(FieldInfo field, object value)> initial;

	static void ResetStatics()
	{
		if (initial == null)
		{
			initial = new List<(FieldInfo, object)>();
			foreach (var t in typeof(Game_Controller_Script).Assembly.GetTypes())
			{
				if (t.IsGenericTypeDefinition) continue;
				foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) initial.Add((f, Copy(f.GetValue(null))));
			}
		}
		foreach (var (f, v) in initial) f.SetValue(null, Copy(v));
	}

	static object Copy(object v) { return v is Array a ? a.Clone() : v; }
}
