// Stand-in for the engine's cameras and renderers, without a renderer: cameras project
// orthographically over the screen the host sets and Render draws nothing; renderers keep
// what the scripts set; textures keep a blank pixel buffer that encodes to a valid PNG.
// GUI keeps the last label for the host's screen dump.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum TextureFormat { ARGB32 = 5, RGB24 = 3 }
	public enum RenderTextureFormat { ARGB32 = 0 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft }

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public RenderTexture targetTexture;

		public static Camera main { get { return allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }
		public static Camera[] allCameras
		{
			get { return Player.s_objects.Where(o => !o.m_destroyed && o.activeInHierarchy).SelectMany(o => o.m_components).OfType<Camera>().Where(c => c.enabled).ToArray(); }
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }
		/// <summary>
		/// The camera's rotation is ignored: both conversions assume the camera looks straight
		/// along the z axis.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
		}
		public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(p.x * Screen.width, p.y * Screen.height, p.z); }
		/// <summary>Draws nothing: there is no renderer here.</summary>
		public void Render() { }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Every name gives a new shader and never null, whereas the engine returns null for a
		/// shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		[NonSerialized] Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; name = source.name; m_colors = new Dictionary<string, Color>(source.m_colors); }
		public void SetColor(string name, Color color) { m_colors[name] = color; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
		public FilterMode filterMode { get; set; }
	}

	public class Texture2D : Texture
	{
		byte[] m_pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false) { }
		/// <summary>
		/// The format and mipChain are ignored: the buffer always holds four blank bytes per pixel.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
			m_pixels = new byte[Math.Max(0, width * height * 4)];
		}
		/// <summary>Reads from the active render texture, which holds nothing drawn: the pixels stay blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		/// <summary>
		/// Does nothing here, whereas the engine uploads the changed pixels to the graphics card.
		/// </summary>
		public void Apply() { }
		/// <summary>A valid RGBA PNG of the pixel buffer.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
				for (int y = 0; y < height; y++)
				{
					z.WriteByte(0);
					z.Write(m_pixels, y * width * 4, width * 4);
				}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
		static uint Crc(IEnumerable<byte> bytes)
		{
			uint c = 0xFFFFFFFF;
			foreach (byte b in bytes)
			{
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return ~c;
		}
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = System.Text.Encoding.ASCII.GetBytes(type);
			s.Write(BigEndian(data.Length));
			s.Write(head);
			s.Write(data);
			s.Write(BigEndian((int)Crc(head.Concat(data))));
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public int antiAliasing = 1;
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; }
		/// <summary>
		/// Allocates nothing and always reports success.
		/// </summary>
		public bool Create() { return true; }
	}

	public class Sprite : Object
	{
		Rect m_rect;
		float m_pixelsPerUnit;
		/// <summary>
		/// The texture and pivot are ignored: only the rect and pixels per unit are kept, for the
		/// renderer's size.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { m_rect = rect, m_pixelsPerUnit = pixelsPerUnit };
		}
		internal Vector3 size { get { return new Vector3(m_rect.width / m_pixelsPerUnit, m_rect.height / m_pixelsPerUnit, 0); } }
	}

	public class Font : Object { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public void Optimize() { }
		internal Vector3 size
		{
			get { return vertices.Length == 0 ? Vector3.zero : new Vector3(vertices.Max(v => v.x) - vertices.Min(v => v.x), vertices.Max(v => v.y) - vertices.Min(v => v.y), 0); }
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		[SerializeField] Material m_material;
		[NonSerialized] bool m_ownMaterial;
		/// <summary>The renderer's own copy of its material, made on first use, as the engine does.</summary>
		public Material material
		{
			get
			{
				if (!m_ownMaterial && m_material != null) m_material = new Material(m_material);
				m_ownMaterial = true;
				return m_material;
			}
			set { m_material = value; m_ownMaterial = true; }
		}
		internal virtual Vector3 size { get { return Vector3.zero; } }
		/// <summary>
		/// Centred on the object's position with rotation ignored, whereas the engine's bounds
		/// enclose the drawn, rotated shape.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		internal override Vector3 size { get { return sprite == null ? Vector3.zero : sprite.size; } }
	}

	public class MeshRenderer : Renderer
	{
		internal override Vector3 size { get { MeshFilter f = GetComponent<MeshFilter>(); return f == null || f.mesh == null ? Vector3.zero : f.mesh.size; } }
	}

	public class TrailRenderer : Renderer
	{
		public float time = 1f;
	}

	public class MeshCollider : Component
	{
		public Mesh sharedMesh;
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		/// <summary>The label drawn last, for the host's screen dump.</summary>
		public static string lastLabel { get; private set; }
		public static void Label(Rect position, string text, GUIStyle style) { lastLabel = text; }
	}
}
