// Stand-in for the Unity engine API (UnityEngine): rendering, plain — keeps what the game sets and reads back.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public enum TextureFormat { RGB24, RGBA32, ARGB32 }
	public enum RenderTextureFormat { ARGB32, Default }

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		[SerializeField] Shader m_Shader;
		[SerializeField] List<string> m_ColorNames = new List<string>();
		[SerializeField] List<Color> m_Colors = new List<Color>();
		public Texture mainTexture;

		public Material(Shader shader) { m_Shader = shader; }

		public Material(Material source)
		{
			name = source.name;
			m_Shader = source.m_Shader;
			mainTexture = source.mainTexture;
			m_ColorNames.AddRange(source.m_ColorNames);
			m_Colors.AddRange(source.m_Colors);
		}

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

		// Colours never set read as white for the main colour, else as clear.
		public Color GetColor(string name)
		{
			int i = m_ColorNames.IndexOf(name);
			return i >= 0 ? m_Colors[i] : name == "_Color" ? Color.white : default;
		}

		public void SetColor(string name, Color value)
		{
			int i = m_ColorNames.IndexOf(name);
			if (i >= 0) m_Colors[i] = value;
			else { m_ColorNames.Add(name); m_Colors.Add(value); }
		}

		public bool HasProperty(string name) => name == "_Color" || name == "_MainTex" || m_ColorNames.Contains(name);
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		[SerializeField] TextureFormat m_Format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
			m_Format = textureFormat;
		}

		// No pixels are kept: reading and applying change nothing, the PNG is blank.
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			int bpp = m_Format == TextureFormat.RGB24 ? 3 : 4;
			var idat = new MemoryStream();
			using (var z = new ZLibStream(idat, CompressionLevel.Optimal, true))
			{
				var row = new byte[1 + width * bpp]; // filter type 0, then the row's pixels
				for (int y = 0; y < height; y++) z.Write(row);
			}
			var ihdr = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(ihdr, width);
			BinaryPrimitives.WriteInt32BigEndian(ihdr.AsSpan(4), height);
			ihdr[8] = 8;
			ihdr[9] = (byte)(bpp == 3 ? 2 : 6);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			WriteChunk(png, "IHDR", ihdr);
			WriteChunk(png, "IDAT", idat.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			var buf = new byte[data.Length + 12];
			BinaryPrimitives.WriteInt32BigEndian(buf, data.Length);
			for (int i = 0; i < 4; i++) buf[4 + i] = (byte)type[i];
			data.CopyTo(buf, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < buf.Length - 4; i++)
			{
				crc ^= buf[i];
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1)));
			}
			BinaryPrimitives.WriteUInt32BigEndian(buf.AsSpan(buf.Length - 4), ~crc);
			s.Write(buf);
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		[SerializeField] Texture2D m_Texture;
		public Texture2D texture => m_Texture;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { m_Texture = texture };
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[SerializeField] Material[] m_Materials = new Material[1];
		// Materials this renderer made its own (not serialized: a copy makes its own on first use, as in Unity).
		readonly List<Material> m_Own = new List<Material>();

		public Material material
		{
			get => materials[0];
			set { m_Materials[0] = value; m_Own.Add(value); }
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < m_Materials.Length; i++)
					if (m_Materials[i] != null && !m_Own.Contains(m_Materials[i]))
						m_Own.Add(m_Materials[i] = new Material(m_Materials[i]));
				return (Material[])m_Materials.Clone();
			}
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Projector : Behaviour { }

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public RenderTexture targetTexture;

		public void Render() { }

		public static Camera[] allCameras =>
			Object.FindObjectsOfType<Camera>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();
	}

	public static class RenderSettings
	{
		public static Color fogColor;
	}
}
