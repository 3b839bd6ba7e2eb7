// Stand-in for the Unity engine's immediate-mode GUI, textures and resources: what is drawn is
// recorded as text, and a click names the style of the button it hits.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Sprite : Object
	{
	}

	public class GUIStyle
	{
		public string name;
		public int fontSize;
		public float fixedWidth;
	}

	public class GUISkin : Object
	{
		public GUIStyle label;
		public GUIStyle verticalSlider;
		public GUIStyle[] customStyles;
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static int depth;
		public static Color color;
		/// <summary>
		/// This frame's labels, buttons and textures, a line each.
		/// </summary>
		public static List<string> drawn = new List<string>();
		internal static string click;

		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawn.Add("label \"" + text + "\"");
		}

		/// <summary>
		/// True when this frame's click names the button's style; one click hits one button.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add("button " + style.name);
			if (click == null || click != style.name)
				return false;
			click = null;
			return true;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add("texture " + (image ? image.name : "none"));
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Finds Resources/path.png in the working folder; only a forward slash separates folders.
		/// </summary>
		public static T Load<T>(string path) where T : Object, new()
		{
			string file = Path.Combine("Resources", path + ".png");
			return File.Exists(file) ? new T { name = Path.GetFileNameWithoutExtension(file) } : null;
		}
	}
}
