// Stand-in for the Unity engine: immediate-mode GUI. It draws nothing: it records, in order, what each
// frame draws (Host.Draws), and GUI.Button returns true for the frame's click (Host.Click).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Records each draw call, offset and clipped by the open group, instead of drawing anything;
	/// Button reports a click that the host supplies.
	/// </summary>
	public enum ScaleMode { ScaleToFit }

	public enum CursorMode { Auto }

	public class Font : Object
	{
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public Font font;
		public int fontSize;
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text)
		{
			this.text = text;
		}
	}

	public static class GUILayoutUtility
	{
		// A rect sized to the text: half the font size a character, one font size high.
		public static Rect GetRect(GUIContent content, GUIStyle style)
		{
			int size = style.fontSize > 0 ? style.fontSize : 12;
			return new Rect(0, 0, (content.text ?? string.Empty).Length * size / 2f, size);
		}
	}

	public static class GUIUtility
	{
		/// <summary>
		/// Does nothing in this stub, so GUI.matrix stays unchanged; Unity rotates the GUI matrix
		/// around the pivot.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
		}
	}

	public static class Cursor
	{
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
		{
			Host.Cursor = (object)texture == null ? null : texture.name;
		}
	}

	public static class GUI
	{
		static readonly Stack<Rect> _groups = new Stack<Rect>();

		public static int depth { get; set; }
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; }

		// The rect on the screen: offset by the open group, and clipped to it.
		static Rect OnScreen(Rect r)
		{
			if (_groups.Count == 0) {
				return r;
			}
			Rect g = _groups.Peek();
			float x = System.Math.Max(g.x + r.x, g.x);
			float y = System.Math.Max(g.y + r.y, g.y);
			float w = System.Math.Max(0f, System.Math.Min(g.x + r.x + r.width, g.x + g.width) - x);
			float h = System.Math.Max(0f, System.Math.Min(g.y + r.y + r.height, g.y + g.height) - y);
			return new Rect(x, y, w, h);
		}

		static string NameOf(Texture t)
		{
			return (object)t == null ? string.Empty : t.name;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			if ((object)image != null) {
				Host.Record("texture", image.name, OnScreen(position));
			}
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			DrawTexture(position, image);
		}

		public static void Box(Rect position, Texture image)
		{
			Box(position, image, null);
		}

		public static void Box(Rect position, Texture image, GUIStyle style)
		{
			Host.Record("box", NameOf(image), OnScreen(position));
		}

		public static void Label(Rect position, string text)
		{
			if (!string.IsNullOrEmpty(text)) {
				Host.Record("label", text, OnScreen(position));
			}
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Label(position, text);
		}

		public static bool Button(Rect position, string text)
		{
			return Button(position, text, null);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect r = OnScreen(position);
			Host.Record("button", text, r);
			return Host.TakeClick(r);
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			return Button(position, NameOf(image), style);
		}

		public static void BeginGroup(Rect position, GUIStyle style)
		{
			_groups.Push(OnScreen(position));
		}

		public static void EndGroup()
		{
			_groups.Pop();
		}
	}
}
