// Stand-in for the Unity engine: immediate-mode GUI. Nothing is drawn; what each frame's OnGUI
// shows is kept for the Player's screen, and a button the Player clicks by its text returns true once.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyleState { public Color textColor; public Texture2D background; }

	public class GUIStyle
	{
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap, richText;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; wordWrap = other.wordWrap; normal = other.normal; }
		public static implicit operator GUIStyle(string name) { return new GUIStyle(); }
	}

	public class GUISkin : ScriptableObject
	{
		public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle(), textField = new GUIStyle(), textArea = new GUIStyle();
		public Font font;
	}

	/// <summary>A text shown on the screen by the old GUI layer; it keeps its text.</summary>
	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUIContent
	{
		public string text;
		public Texture image;
		public GUIContent(string text) { this.text = text; }
	}

	public static class GUI
	{
		static readonly List<string> s_drawn = new List<string>(), s_last = new List<string>();
		static readonly List<string> s_presses = new List<string>();
		static string s_typed;
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin = new GUISkin();
		public static bool enabled = true;
		public static int depth;

		/// <summary>What the last frame's OnGUI calls showed, one line each.</summary>
		public static IList<string> Shown { get { return s_last; } }
		/// <summary>Presses the button with this text on the next OnGUI pass ("\n" in it stands for a line break).</summary>
		public static void Press(string text) { s_presses.Add(text.Replace("\\n", "\n")); }

		/// <summary>
		/// Text typed while no software keyboard is open: the next text field drawn takes it as its
		/// text (on a device a touch on the field opens the keyboard over it).
		/// </summary>
		internal static void Type(string text) { s_typed = text; }

		internal static void Reset() { s_drawn.Clear(); s_last.Clear(); s_presses.Clear(); s_typed = null; }
		internal static void BeginFrame() { s_drawn.Clear(); }
		internal static void EndFrame()
		{
			s_last.Clear(); s_last.AddRange(s_drawn);
			if (s_drawn.Count > 0) s_presses.Clear();
		}

		public static void Label(Rect r, string text) { s_drawn.Add("label \"" + text + "\""); }
		public static void Label(Rect r, string text, GUIStyle style) { Label(r, text); }
		public static void Label(Rect r, Texture t) { }
		public static void Label(Rect r, GUIContent c) { Label(r, c.text); }
		public static void Label(Rect r, GUIContent c, GUIStyle style) { Label(r, c.text); }
		public static void Box(Rect r, string text) { if (!string.IsNullOrEmpty(text)) s_drawn.Add("box \"" + text + "\""); }
		public static void Box(Rect r, string text, GUIStyle style) { Box(r, text); }
		public static void Box(Rect r, Texture t) { }
		public static void DrawTexture(Rect r, Texture t) { }
		public static bool Button(Rect r, string text)
		{
			s_drawn.Add("button \"" + text + "\"");
			int i = s_presses.IndexOf(text);
			if (i < 0) return false;
			s_presses.RemoveAt(i);
			return true;
		}
		public static bool Button(Rect r, string text, GUIStyle style) { return Button(r, text); }
		public static bool Button(Rect r, GUIContent c) { return Button(r, c.text); }
		public static string TextField(Rect r, string text)
		{
			if (s_typed != null) { text = s_typed; s_typed = null; }
			s_drawn.Add("field \"" + text + "\"");
			return text;
		}
		public static string TextField(Rect r, string text, int max) { return TextField(r, text); }
		public static string TextArea(Rect r, string text) { s_drawn.Add("text \"" + text + "\""); return text; }
		public static string TextArea(Rect r, string text, GUIStyle style) { return TextArea(r, text); }
		public static bool Toggle(Rect r, bool value, string text) { s_drawn.Add("toggle \"" + text + "\" " + value); return value; }
	}

	public static class GUILayout
	{
		public static void Label(string text) { GUI.Label(new Rect(), text); }
		public static bool Button(string text) { return GUI.Button(new Rect(), text); }
	}
}
