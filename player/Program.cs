// The start: boots the game (level 0) and plays frames at Host.FrameStep, reading commands from
// standard input until its end. The engine's log (Debug.Log, print, OpenURL, the outside services,
// logged exceptions) is echoed to standard output by the stand-in.
//   wait SECONDS        run the game for that long
//   click X Y           press the mouse at screen point X, Y (y from the bottom) for a frame, release
//   hold KEY SECONDS    hold X (jump), Z (boost), o (pause) or mouse for that long
//   drag X1 Y1 X2 Y2 SECONDS  press at X1 Y1, move to X2 Y2 over that time with the button held, release
//   point X Y           move the pointer without pressing (with mouse controls it steers)
//   tilt VALUE          device tilt (steers on the touch platforms)
//   suspend             the application goes to the background and comes back (OnApplicationPause)
//   show                the texts on the screen, with their object paths
//   where NAME          the screen point of an object (to find the points to click)
// Options: --prefs FILE (default player.prefs), --platform NAME (a RuntimePlatform, default
// WindowsPlayer, a desktop player with mouse controls).
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = "player.prefs";
		var platform = RuntimePlatform.WindowsPlayer;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--prefs") prefs = args[i + 1];
			else if (args[i] == "--platform" && Enum.TryParse(args[i + 1], true, out RuntimePlatform p)) platform = p;
			else { Console.Error.WriteLine("usage: Player [--prefs FILE] [--platform NAME] < commands"); return 2; }
		}
		Game.Boot(prefs, platform);

		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			try
			{
				switch (w[0])
				{
					case "wait": Host.Run(F(w[1])); break;
					case "click": Game.Click(F(w[1]), F(w[2])); break;
					case "hold": Game.Hold(w[1], F(w[2])); break;
					case "drag": Game.Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4]), F(w[5])); break;
					case "point": Game.Point(F(w[1]), F(w[2])); break;
					case "tilt": Game.Tilt(F(w[1])); break;
					case "suspend": Host.Pause(true); Host.Pause(false); break;
					case "show": foreach (var s in Game.Show()) Console.WriteLine("> " + s); break;
					case "where": Console.WriteLine("> " + Game.Where(string.Join(" ", w, 1, w.Length - 1))); break;
					default: Console.WriteLine("> unknown command: " + line); break;
				}
			}
			catch (Exception ex) when (ex is IndexOutOfRangeException || ex is FormatException || ex is ArgumentException)
			{
				Console.WriteLine("> bad command: " + line);
			}
		}
		return 0;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
