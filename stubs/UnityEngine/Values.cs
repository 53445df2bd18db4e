// Stand-in for the Unity engine: plain values and the player's settings (screen, time, input, random).
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Plain value types and static player settings, with mouse input and quit requests routed
	/// through the host.
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	public struct Rect
	{
		public float x { get; set; }
		public float y { get; set; }
		public float width { get; set; }
		public float height { get; set; }

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		internal bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Matrix4x4
	{
		/// <summary>
		/// Returns the all-zero matrix in this stub, unlike Unity, whose identity matrix has ones
		/// on the diagonal.
		/// </summary>
		public static Matrix4x4 identity { get { return new Matrix4x4(); } }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
	}

	public static class Random
	{
		static System.Random _random = new System.Random();
		static int _seed;

		public static int seed {
			get { return _seed; }
			set { _seed = value; _random = new System.Random(value); }
		}

		// The maximum is excluded.
		public static int Range(int min, int max)
		{
			return max <= min ? min : _random.Next(min, max);
		}
	}

	public static class Input
	{
		// Pixels from the bottom-left.
		public static Vector3 mousePosition { get { return new Vector3(Host.mouse.x, Screen.height - Host.mouse.y, 0f); } }
	}

	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
		public static bool fullScreen { get; set; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Application
	{
		public static string dataPath { get { return Path.GetFullPath("Assets"); } }

		public static void Quit()
		{
			Host.HasQuit = true;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Deletes nothing in this stub; Unity removes every stored preference.
		/// </summary>
		public static void DeleteAll()
		{
		}
	}
}
