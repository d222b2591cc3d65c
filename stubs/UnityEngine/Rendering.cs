// Stands in for the Unity engine: textures, materials, renderers, cameras, immediate GUI, particles and physics queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }

		/// <summary>
		/// Always returns IntPtr.Zero in this stub, whereas Unity returns the texture's pointer in
		/// the native graphics API.
		/// </summary>
		public IntPtr GetNativeTexturePtr() { return IntPtr.Zero; }
	}

	public class Texture2D : Texture
	{
		byte[] encoded = new byte[0];

		public TextureFormat format { get; private set; }

		public static Texture2D whiteTexture { get; } = new Texture2D(4, 4);

		Texture2D() : this(2, 2) { }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			this.format = format;
		}

		public void UpdateExternalTexture(IntPtr nativeTexture) { }

		public bool LoadImage(byte[] data)
		{
			encoded = data ?? new byte[0];
			// Unlike Unity, which decodes PNG or JPG pixels, this stub only reads the width and
			// height from a PNG header (the IHDR fields) and leaves other formats at their old
			// size. It returns true for any non-empty data, valid image or not.
			bool png = encoded.Length >= 24 && encoded[0] == 0x89 && encoded[1] == (byte)'P';
			if (png)
			{
				width = encoded[16] << 24 | encoded[17] << 16 | encoded[18] << 8 | encoded[19];
				height = encoded[20] << 24 | encoded[21] << 16 | encoded[22] << 8 | encoded[23];
			}
			return encoded.Length > 0;
		}

		/// <summary>
		/// Returns the bytes last passed to LoadImage, or an empty array, while Unity encodes the
		/// texture's current pixels.
		/// </summary>
		public byte[] EncodeToPNG() { return encoded; }

		public void ReadPixels(Rect source, int destX, int destY) { }

		public void Apply() { }

	}

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader carrying the given name, while Unity returns null when no
		/// shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		Material() { }

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			shader = source.shader;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName) { Color value; return colors.TryGetValue(propertyName, out value) ? value : Color.white; }
		public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }
		public Texture GetTexture(string propertyName) { Texture value; return textures.TryGetValue(propertyName, out value) ? value : null; }
	}

	public class Renderer : Component
	{
		Material ownMaterial;

		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; } = new Material((Shader)null);

		public Material material
		{
			get { return ownMaterial ?? (ownMaterial = sharedMaterial == null ? new Material((Shader)null) : new Material(sharedMaterial)); }
			set { ownMaterial = value; sharedMaterial = value; }
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Returns the first Camera found, with no check of tag or enabled state, while Unity
		/// returns the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(); } }

		public float orthographicSize { get; set; } = 1f;
		public bool orthographic { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(ScreenToWorldPoint(position), transform.rotation * new Vector3(0f, 0f, 1f)); }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// Always maps orthographically around the transform and ignores the orthographic flag
			// and rect, unlike Unity, which uses the camera's projection.
			float scale = orthographicSize * 2f / Screen.height;
			return transform.TransformPoint(new Vector3((position.x - Screen.width / 2f) * scale, (position.y - Screen.height / 2f) * scale, position.z));
		}
	}

	public class GUIStyle
	{
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		/// <summary>
		/// Never reports a click in this stub, while Unity returns true on the frame the button is
		/// clicked.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) { return false; }
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isStopped { get { return !isPlaying; } }
				public bool loop { get; set; }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { isPlaying = false; }
		public void Clear() { }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		/// <summary>
		/// There is no geometry: the ray hits the collider while a finger taps its object (EngineHost.Tap).
		/// </summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return enabled && EngineHost.Touches.Count > 0 && EngineHost.TappedObject == gameObject;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			// Always misses in this stub, while Unity tests the ray against scene colliders.
			return false;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }
	}
}
