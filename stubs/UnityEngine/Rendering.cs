// Stand-in for the game engine (not the engine itself): renderers, text meshes, materials, textures,
// the orthographic camera, colliders and ray casts. Nothing is drawn; sizes come from the transforms.
using System;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }

	static class Geometry
	{
		// The world-space box around a local box (center, size) placed by the transform.
		internal static Bounds worldBox(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 e = size * 0.5f;
			Bounds b = new Bounds(t.TransformPoint(center - e), Vector3.zero);
			for (int i = 1; i < 8; i++)
				b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
			return b;
		}
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }

		public Material(string name) { this.name = name; }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
	}

	// Keeps the pixels set on it; a texture loaded from a PNG keeps its size and the encoded bytes.
	public class Texture2D : Texture
	{
		Color[] pixels;
		internal byte[] encoded;

		public TextureFormat format { get; private set; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			this.format = format;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
		}

		public Color GetPixel(int x, int y)
		{
			x = Mathf.Clamp(x, 0, width - 1);
			y = Mathf.Clamp(y, 0, height - 1);
			return pixels[y * width + x];
		}

		public void Apply() { }

		// PNG: the size from its header; the pixels are not decoded (nothing is drawn).
		public bool LoadImage(byte[] data)
		{
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			pixels = new Color[width * height];
			encoded = data;
			return true;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public byte[] bytes { get; internal set; }
	}

	// The stand-in has no font files: each text mesh made by AddComponent gets its own font.
	public class Font : Object
	{
		public Material material { get; set; }

		public Font() : this("Arial") { }
		public Font(string name) { this.name = name; material = new Material("Font Material"); }
	}

	public class Renderer : Component
	{
		[NonSerialized] bool ownsMaterial;

		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; } = new Material("Default-Diffuse");

		// As the engine does: the first use makes this renderer's own copy of the shared material.
		public Material material
		{
			get
			{
				if (!ownsMaterial && sharedMaterial != null) {
					sharedMaterial = new Material(sharedMaterial);
					sharedMaterial.name += " (Instance)";
					ownsMaterial = true;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownsMaterial = true; }
		}

		// A text mesh's box from its text; any other renderer draws a unit quad scaled by its transform.
		public Bounds bounds
		{
			get
			{
				TextMesh text = (TextMesh)gameObject.GetComponent(typeof(TextMesh));
				if (text != null) return text.worldBounds();
				return Geometry.worldBox(transform, Vector3.zero, new Vector3(1f, 1f, 0f));
			}
		}

	}

	public class MeshRenderer : Renderer { }

	// Text size: a line is characterSize * fontSize * 0.1 units high (fontSize 0 means the font's 16),
	// times lineSpacing between lines; every character is half a line high wide. Scaled by the transform.
	public class TextMesh : Component
	{
		public const int defaultFontSize = 16;

		public string text { get; set; } = "";
		public Font font { get; set; } = new Font();
		public int fontSize { get; set; }
		public float characterSize { get; set; } = 1f;
		public float lineSpacing { get; set; } = 1f;
		public TextAnchor anchor { get; set; } = TextAnchor.UpperLeft;

		public float lineHeight { get { return characterSize * (fontSize > 0 ? fontSize : defaultFontSize) * 0.1f; } }
		public float characterWidth { get { return lineHeight * 0.5f; } }

		internal Bounds worldBounds()
		{
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string line in lines) longest = Math.Max(longest, line.TrimEnd('\r').Length);
			float w = longest * characterWidth;
			float h = longest == 0 && lines.Length == 1 ? 0f : lineHeight * (1f + (lines.Length - 1) * lineSpacing);
			int col = (int)anchor % 3, row = (int)anchor / 3;
			Vector3 center = new Vector3(w * (0.5f - col * 0.5f), h * (-0.5f + row * 0.5f), 0f);
			return Geometry.worldBox(transform, center, new Vector3(w, h, 0f));
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public virtual Bounds bounds { get { return Geometry.worldBox(transform, Vector3.zero, Vector3.one); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;

		public override Bounds bounds { get { return Geometry.worldBox(transform, center, size); } }
	}

	public static class Physics
	{
		// The nearest enabled collider on an active object whose box the ray passes through.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			foreach (GameObject go in Engine.liveObjects()) {
				if (!go.activeFlag) continue;
				foreach (Component c in go.components) {
					Collider col = c as Collider;
					float d;
					if (col == null || col.destroyed || !col.enabled || !col.bounds.IntersectRay(ray, out d)) continue;
					if (hitInfo.collider != null && d >= hitInfo.distance) continue;
					hitInfo.collider = col;
					hitInfo.distance = d;
				}
			}
			return hitInfo.collider != null;
		}
	}

	// Orthographic only (this stand-in draws no perspective): orthographicSize is half the view's
	// height in world units; the view is centred on the camera and looks along its forward axis.
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public float depth { get; set; }
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera c = go.camera;
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		public Rect pixelRect { get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); } }
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float aspect { get { return pixelHeight == 0f ? 1f : pixelWidth / pixelHeight; } }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 local = new Vector3((v.x * 2f - 1f) * orthographicSize * aspect, (v.y * 2f - 1f) * orthographicSize, v.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((local.x / (orthographicSize * aspect) + 1f) / 2f, (local.y / orthographicSize + 1f) / 2f, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Rect r = pixelRect;
			return ViewportToWorldPoint(new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Rect r = pixelRect;
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
		}
	}
}
