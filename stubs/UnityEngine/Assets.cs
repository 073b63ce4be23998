// Stand-in for Unity's asset types: TextAsset, Sprite, Texture, Material, Shader (the engine is not available here).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_bytes;
		internal TextAsset(byte[] bytes) { m_bytes = bytes; }
		public string text { get { return Encoding.UTF8.GetString(m_bytes); } }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat { RGB24 = 3 }

	// A blank image: there is no frame buffer, so a capture stays black.
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void ReadPixels(Rect source, int destX, int destY)
		{
			if (source.x < 0 || source.y < 0 || source.x + source.width > Screen.width || source.y + source.height > Screen.height
				|| destX + source.width > width || destY + source.height > height)
				Debug.LogError("Trying to read pixel out of bounds");
		}
		// Nothing to upload: there is no GPU here.
		public void Apply() { }
	}

	public class Sprite : Object
	{
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material source) { name = source.name; shader = source.shader; color = source.color; }
		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
	}
}
