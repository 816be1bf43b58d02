// Stand-in for the Unity engine (which can't be had here): immediate-mode GUI. Each call is
// recorded for the host to print; a button returns true when the host clicks it by its text or
// its texture's name.
namespace UnityEngine
{
	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		static GUISkin current;
		static readonly GUISkin builtIn = new GUISkin();

		public static GUISkin skin
		{
			get { return current ?? builtIn; }
			set { current = value; }
		}

		static bool Pressed(string kind, string text, Rect position)
		{
			Host.AddGui(kind, text, position);
			if (Host.clickUsed || Host.Click == null || Host.Click != text) return false;
			Host.clickUsed = true;
			return true;
		}

		public static bool Button(Rect position, string text) { return Pressed("button", text, position); }
		public static bool Button(Rect position, Texture image) { return Pressed("button", image ? image.name : "", position); }
		public static void Label(Rect position, string text) { Host.AddGui("label", text, position); }
		public static void DrawTexture(Rect position, Texture image) { Host.AddGui("texture", image ? image.name : "", position); }

		public static string TextField(Rect position, string text)
		{
			if (Host.Typed != null)
			{
				text = Host.Typed;
				Host.Typed = null;
			}
			Host.AddGui("field", text, position);
			return text;
		}

		// Draws the window's contents at once, placed inside the window's rect.
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Host.AddGui("window", text, clientRect);
			Vector2 outer = Host.guiOffset;
			Host.guiOffset = new Vector2(outer.x + clientRect.x, outer.y + clientRect.y);
			try { func(id); }
			finally { Host.guiOffset = outer; }
			return clientRect;
		}
	}
}
