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

	// Colors by property name; `color` is "_Color".
	public class Material : Object
	{
		internal readonly Shader shader;
		readonly Dictionary<string, Color> colors;

		public Material(Shader shader)
		{
			this.shader = shader;
			objName = shader == null ? "" : shader.objName;
			colors = new Dictionary<string, Color> { { "_Color", Color.white } };
		}

		public Material(Material source)
		{
			shader = source.shader;
			objName = source.objName;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : default(Color); }
	}
}
