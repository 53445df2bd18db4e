// The host's part: what Unity's player does for this game, and no more. Run it with the game's folder
// (src/) as the working directory. It reads commands, one a line: "click X Y", "move X Y" and
// "wait SECONDS", and after each prints what the screen shows: the last frame's draws and the cursor.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	/// <summary>
	/// One simulated frame at thirty frames a second; every command advances time in whole frames
	/// of this length.
	/// </summary>
	const float Frame = 1f / 30f;

	static void Main()
	{
		// Matches Config.WINDOW_WIDTH and WINDOW_HEIGHT, the size the game's layout is designed
		// for.
		UnityEngine.Screen.width = 724;
		UnityEngine.Screen.height = 405;
		// The object has to carry Util.SCENEMANAGER_NAME, because every script reaches the scene
		// manager through GameObject.Find with that name.
		GameObject scene = new GameObject(Util.SCENEMANAGER_NAME);
		scene.AddComponent(typeof(SceneManager));
		string line;
		while (!Host.HasQuit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			float a = 0, b = 0;
			// Missing arguments stay 0. An argument that is present but not a number sends the
			// line to "unknown command".
			bool numbers = (words.Length < 2 || float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out a))
				&& (words.Length < 3 || float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out b));
			if (numbers && words[0] == "click") {
				Host.Click(a, b);
				Host.Frame(Frame);
			} else if (numbers && words[0] == "move") {
				Host.Move(a, b);
				Host.Frame(Frame);
			} else if (numbers && words[0] == "wait") {
				// Runs at least one frame. For example, "wait 1" runs Round(1 / (1/30)) = 30
				// frames. It stops early once the game quits.
				for (int i = 0; i < Math.Max(1, (int)Math.Round(a / Frame)) && !Host.HasQuit; i++) {
					Host.Frame(Frame);
				}
			} else {
				Console.WriteLine("unknown command: " + line);
				// An unknown line prints no screen state.
				continue;
			}
			Console.WriteLine("> " + line);
			foreach (Draw d in Host.Draws) {
				Console.WriteLine(d);
			}
			Console.WriteLine("cursor " + Host.Cursor);
		}
		if (Host.HasQuit) {
			Console.WriteLine("the game has quit");
		}
	}
}
