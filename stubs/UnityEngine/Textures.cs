// Stand-in for UnityEngine's Texture, Texture2D, Sprite, Material, Shader and Mesh: assets that keep their state and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum FilterMode { Point, Bilinear, Trilinear }

	public class Texture : Object
	{
		protected int w = 2, h = 2;
		public int width => w;
		public int height => h;
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		/// <summary>
		/// The format and mipChain arguments are ignored in this stub, unlike Unity, whose texture
		/// keeps its format and, with mipChain, builds mipmap levels.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			w = width; h = height;
			pixels = new Color[width * height];
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					block[j * blockWidth + i] = GetPixel(x + i, y + j);
			return block;
		}
		Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, h - 1) * w + Mathf.Clamp(x, 0, w - 1)];
		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length != pixels.Length) throw new System.ArgumentException("Array size must match the texture size");
			colors.CopyTo(pixels, 0);
		}
		/// <summary>
		/// Apply does nothing in this stub, unlike Unity, which uploads the changed pixels to the
		/// GPU.
		/// </summary>
		public void Apply() { }
		public bool Resize(int width, int height) { w = width; h = height; pixels = new Color[width * height]; return true; }

		// Takes the image's size from a PNG or JPEG header; the pixels stay blank (nothing here decodes or draws images).
		public bool LoadImage(byte[] data)
		{
			if (!ImageSize(data, out int iw, out int ih)) return false;
			Resize(iw, ih);
			return true;
		}

		static bool ImageSize(byte[] d, out int width, out int height)
		{
			width = height = 0;
			if (d == null || d.Length < 24) return false;
			if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				width = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
				height = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
				return width > 0 && height > 0;
			}
			if (d[0] != 0xFF || d[1] != 0xD8) return false;
			for (int i = 2; i + 9 < d.Length;)
			{
				if (d[i] != 0xFF) return false;
				int marker = d[i + 1], len = d[i + 2] << 8 | d[i + 3];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					height = d[i + 5] << 8 | d[i + 6];
					width = d[i + 7] << 8 | d[i + 8];
					return width > 0 && height > 0;
				}
				i += 2 + len;
			}
			return false;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		/// <summary>
		/// The pivot argument is ignored in this stub, unlike Unity, whose sprite keeps it as its
		/// pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = "" };
	}

	public class Shader : Object
	{
		// No shaders are compiled here: every name finds a shader of that name.
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();

		public Material() : this((Shader)null) { }
		public Material(Shader shader) { this.shader = shader; name = ""; }
		public Material(Material source)
		{
			shader = source.shader; name = source.name;
			props = new Dictionary<string, object>(source.props);
		}

		public Shader shader { get; set; }

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }

		T Get<T>(string key, T fallback) => props.TryGetValue(key, out object v) && v is T t ? t : fallback;
		public void SetColor(string name, Color value) { props[name] = value; }
		public Color GetColor(string name) => Get(name, Color.white);
		public void SetFloat(string name, float value) { props[name] = value; }
		public float GetFloat(string name) => Get(name, 0f);
		public void SetTexture(string name, Texture value) { props[name] = value; }
		public Texture GetTexture(string name) => Get<Texture>(name, null);
		public void SetTextureOffset(string name, Vector2 value) { props[name + "_ST_offset"] = value; }
		public Vector2 GetTextureOffset(string name) => Get(name + "_ST_offset", Vector2.zero);
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
	}
}
