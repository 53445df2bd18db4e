using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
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
		// Walks up from the test binaries. If no folder holds src/Assets/Resources,
		// GetDirectoryName reaches null and Path.Combine throws.
		while (!Directory.Exists(Path.Combine(dir, "src", "Assets", "Resources"))) {
			dir = Path.GetDirectoryName(dir);
		}
		return dir;
	}

	// Writes Assets/Scenes/Start.mimd and the other files (paths under Assets/: a text, bytes or Blank),
	// then starts the game.
	public static void Start(string startScene, params (string path, object content)[] files)
	{
		// Each start gets a fresh folder, so files written by one test never reach another.
		string dir = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
		Copy(Path.Combine(Source, "Resources"), Path.Combine(dir, "Assets", "Resources"));
		Copy(Path.Combine(Source, "Scenes"), Path.Combine(dir, "Assets", "Scenes"));
		// This is written after the copy, so it replaces any Start.mimd that the game ships.
		Write(Path.Combine(dir, "Assets", "Scenes", "Start.mimd"), startScene);
		foreach ((string path, object content) in files) {
			string blank = Path.Combine(Root, "tests", "Game.Tests", "Data", "blank" + Path.GetExtension(path));
			// A null content (Blank) takes the blank file of the same extension from the test
			// data, e.g. a .png path gets blank.png.
			Write(Path.Combine(dir, "Assets", path), content ?? File.ReadAllBytes(blank));
		}
		// Resources.Load resolves Assets/Resources against the current directory, so this has to
		// happen before the game starts.
		Directory.SetCurrentDirectory(dir);

		Host.Reset();
		// These statics outlive a test in the same process, so flags, volume and score are reset
		// here.
		SetStatic(typeof(FlagList), "_flagsList", new List<string>());
		SetStatic(typeof(Config), "_volume", 0.5f);
		Util.SetGlobalScore(0);
		UnityEngine.Screen.width = 724;
		UnityEngine.Screen.height = 405;
		UnityEngine.Screen.fullScreen = true;
		new GameObject(Util.SCENEMANAGER_NAME).AddComponent(typeof(SceneManager));
		// This first frame runs the scene manager's Start.
		Wait(Frame);
	}

	static void Copy(string from, string to)
	{
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories)) {
			Write(Path.Combine(to, Path.GetRelativePath(from, file)), File.ReadAllBytes(file));
		}
	}

	static void Write(string path, object content)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		if (content is byte[] bytes) {
			File.WriteAllBytes(path, bytes);
		} else {
			File.WriteAllText(path, (string)content);
		}
	}

	static void SetStatic(Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
	}

	public static void Wait(float seconds)
	{
		// Always runs at least one frame, e.g. 0.1 s gives 3 frames, and 0.01 s still gives 1.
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

	// A PNG picture of cells of 20 pixels, each cell's colour (column * 50, row * 50, 0), rows from the top.
	public static byte[] Picture(int columns, int rows)
	{
		MemoryStream raw = new MemoryStream();
		for (int y = 0; y < rows * 20; y++) {
			// Each PNG scanline begins with a filter byte, and 0 means no filter.
			raw.WriteByte(0);
			for (int x = 0; x < columns * 20; x++) {
				// Colour values wrap past column or row 5, since 6 * 50 = 300 is stored as 44.
				raw.Write(new byte[] { (byte)(x / 20 * 50), (byte)(y / 20 * 50), 0, 255 });
			}
		}
		MemoryStream packed = new MemoryStream();
		using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true)) {
			raw.WriteTo(z);
		}
		MemoryStream png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
		Chunk(png, "IHDR", BigEndian(columns * 20).Concat(BigEndian(rows * 20)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
		Chunk(png, "IDAT", packed.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static void Chunk(Stream png, string type, byte[] data)
	{
		byte[] typed = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
		// This is the CRC-32 that PNG requires, taken over the chunk type and data but not the
		// length.
		uint crc = 0xFFFFFFFF;
		foreach (byte b in typed) {
			crc ^= b;
			for (int k = 0; k < 8; k++) {
				crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
		}
		png.Write(BigEndian(data.Length));
		png.Write(typed);
		png.Write(BigEndian((int)~crc));
	}

	static byte[] BigEndian(int v)
	{
		return new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
	}

	public static T[] All<T>()
	{
		// Only returns the components on the scene manager object.
		return GameObject.Find(Util.SCENEMANAGER_NAME).GetComponents<T>();
	}
}
