using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as its host does, in a temporary folder holding the game's resources and the
// scenes that a test writes, and drives it with frames and clicks.
static class Game
{
	public const float Frame = 1f / 30f;

	// As a file's text: the blank picture or video of the test data, by the file's extension.
	public const string Blank = null;

	static readonly string Root = FindRoot();
	static readonly string Source = Path.Combine(Root, "src", "Assets");

	static string FindRoot()
	{
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "src", "Assets", "Resources"))) {
			dir = Path.GetDirectoryName(dir);
		}
		return dir;
	}

	// Writes Assets/Scenes/Start.mimd and the other files (paths under Assets/), then starts the game.
	public static SceneManager Start(string startScene, params (string path, string text)[] files)
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
		Copy(Path.Combine(Source, "Resources"), Path.Combine(dir, "Assets", "Resources"));
		Copy(Path.Combine(Source, "Scenes"), Path.Combine(dir, "Assets", "Scenes"));
		Write(Path.Combine(dir, "Assets", "Scenes", "Start.mimd"), startScene);
		foreach ((string path, string text) in files) {
			string blank = Path.Combine(Root, "tests", "Game.Tests", "Data", "blank" + Path.GetExtension(path));
			Write(Path.Combine(dir, "Assets", path), text, text == null ? blank : null);
		}
		Directory.SetCurrentDirectory(dir);

		Host.Reset();
		SetStatic(typeof(FlagList), "_flagsList", new List<string>());
		SetStatic(typeof(Config), "_volume", 0.5f);
		Util.SetGlobalScore(0);
		UnityEngine.Screen.width = 724;
		UnityEngine.Screen.height = 405;
		UnityEngine.Screen.fullScreen = true;
		new GameObject(Util.SCENEMANAGER_NAME).AddComponent(typeof(SceneManager));
		Wait(Frame);
		return Manager;
	}

	static void Copy(string from, string to)
	{
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories)) {
			Write(Path.Combine(to, Path.GetRelativePath(from, file)), null, file);
		}
	}

	static void Write(string path, string text, string copyOf = null)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		if (copyOf != null) {
			File.Copy(copyOf, path, true);
		} else {
			File.WriteAllText(path, text);
		}
	}

	static void SetStatic(Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
	}

	public static SceneManager Manager {
		get { return GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager)) as SceneManager; }
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Frame)); i++) {
			Host.Frame(Frame);
		}
	}

	// Clicks at a point of the screen, in the .mimd's coordinates, and runs the frame that takes it.
	public static void Click(float x, float y)
	{
		Host.Click(x, y);
		Host.Frame(Frame);
	}

	// Clicks the middle of the last frame's first draw of that texture or text.
	public static void Click(string shown)
	{
		Draw d = Find(shown);
		Assert.True(d != null, "not on the screen: " + shown);
		Click(d.Rect.x + d.Rect.width / 2, d.Rect.y + d.Rect.height / 2);
	}

	public static Draw Find(string shown)
	{
		return Host.Draws.FirstOrDefault(d => d.Text == shown);
	}

	public static bool Shows(string shown)
	{
		return Find(shown) != null;
	}

	public static bool HasButtonAt(float x, float y)
	{
		return Host.Draws.Any(d => d.Kind == "button" && d.Rect.x == x && d.Rect.y == y);
	}

	public static T[] All<T>()
	{
		return GameObject.Find(Util.SCENEMANAGER_NAME).GetComponents<T>();
	}
}
