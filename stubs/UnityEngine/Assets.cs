// Stand-in for the UnityEngine engine API (not Unity's code): blank placeholder assets —
// Texture/Texture2D, Sprite, AudioClip, Shader, Material. They hold no pixels or samples.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		internal readonly int width, height;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		internal Texture2D texture;
		internal Rect rect;

		/// <summary>
		/// The pivot argument is dropped in this stub, unlike Unity, where the created sprite keeps
		/// it as its pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public class AudioClip : Object
	{
		float seconds;

		public float length { get { return seconds; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { objName = name, seconds = (float)lengthSamples / frequency };
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { objName = name }; }
	}

	// Colors by property name.
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(Shader shader) { objName = shader == null ? "" : shader.objName; }

		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : default(Color); }
	}
}
