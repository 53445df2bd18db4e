// Stand-in for the Unity engine: the player loop. Host is a stand-in-only entry, called by the host
// program (example/) and the tests, to run frames, click, move the mouse and read what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	// One thing that GUI drew in a frame, in screen pixels from the top-left.
	public class Draw
	{
		public string Kind;
		public string Text;
		public Rect Rect;
		public float Alpha;

		public override string ToString()
		{
			string s = Kind + " \"" + Text + "\" " + Rect.x + "," + Rect.y + " " + Rect.width + "x" + Rect.height;
			return Alpha < 1f ? s + " alpha " + Alpha.ToString("0.00") : s;
		}
	}

	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, double>> _toDestroy = new List<KeyValuePair<Object, double>>();
		static readonly HashSet<Component> _started = new HashSet<Component>();
		static readonly Dictionary<string, MethodInfo> _messages = new Dictionary<string, MethodInfo>();
		static List<Draw> _drawing = new List<Draw>();
		static Vector2? _click;

		internal static double time;
		internal static Vector2 mouse;

		// What the last frame drew, in order, and the cursor's texture.
		public static List<Draw> Draws { get; private set; } = new List<Draw>();
		public static string Cursor { get; internal set; }
		public static bool HasQuit { get; internal set; }

		// Forgets every object, as a new start of the player.
		public static void Reset()
		{
			objects.Clear();
			_toDestroy.Clear();
			_started.Clear();
			Resources.cache.Clear();
			Draws = new List<Draw>();
			Cursor = null;
			HasQuit = false;
			_click = null;
			time = 0;
			mouse = new Vector2(0, 0);
		}

		public static void Move(float x, float y)
		{
			mouse = new Vector2(x, y);
		}

		// Moves the mouse there; the next frame's first GUI.Button that holds the point is clicked.
		public static void Click(float x, float y)
		{
			Move(x, y);
			_click = mouse;
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			foreach (Component c in Alive()) {
				if (!c.destroyed) {
					StartOnce(c);
					Send(c, "Update");
				}
			}
			_drawing = new List<Draw>();
			foreach (Component c in Alive()) {
				if (!c.destroyed) {
					StartOnce(c);
					GUI.color = Color.white;
					GUI.matrix = Matrix4x4.identity;
					Send(c, "OnGUI");
				}
			}
			Draws = _drawing;
			_click = null;
			foreach (KeyValuePair<Object, double> d in _toDestroy.Where(d => d.Value <= time + 1e-6).ToList()) {
				_toDestroy.Remove(d);
				Kill(d.Key);
			}
		}

		static List<Component> Alive()
		{
			return objects.Where(o => !o.destroyed).SelectMany(o => o.components).ToList();
		}

		static void StartOnce(Component c)
		{
			if (_started.Add(c)) {
				Send(c, "Start");
			}
		}

		static void Kill(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject go) {
				go.components.ForEach(c => c.destroyed = true);
				objects.Remove(go);
			} else if (obj is Component c) {
				c.gameObject.components.Remove(c);
				_started.Remove(c);
			}
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			_toDestroy.Add(new KeyValuePair<Object, double>(obj, time + t));
		}

		// Calls the message found as Unity finds it: on the class or the nearest base class that declares it.
		internal static void Send(Component c, string message)
		{
			string key = c.GetType().FullName + "." + message;
			if (!_messages.TryGetValue(key, out MethodInfo method)) {
				for (Type t = c.GetType(); t != null && method == null; t = t.BaseType) {
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				_messages[key] = method;
			}
			if (method != null) {
				try {
					method.Invoke(c, null);
				} catch (TargetInvocationException e) {
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}

		internal static void Record(string kind, string text, Rect rect)
		{
			_drawing.Add(new Draw { Kind = kind, Text = text ?? string.Empty, Rect = rect, Alpha = GUI.color.a });
		}

		internal static bool TakeClick(Rect rect)
		{
			if (_click.HasValue && rect.Contains(_click.Value)) {
				_click = null;
				return true;
			}
			return false;
		}
	}
}
