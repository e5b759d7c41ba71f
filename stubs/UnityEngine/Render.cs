// Stand-in for the Unity engine: cameras, renderers, materials, textures, meshes, colliders, animation
// and sound components. They keep the values they are given; nothing is drawn or played.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Color = 2, Depth = 3, Nothing = 4 }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend, Additive }

	public class Shader : Object
	{
		public int renderQueue = 2000;
		/// <summary>
		/// This stub always returns a new shader carrying the given name, even for a name that no
		/// shader has; Unity returns null when no shader by that name is found.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static int PropertyToID(string name) { return name.GetHashCode(); }
	}

	public class Texture : Object
	{
		public int width = 2, height = 2;
		public TextureWrapMode wrapMode;
		public FilterMode filterMode = FilterMode.Bilinear;
		public int anisoLevel;
	}

	public class Texture2D : Texture
	{
		Color[] m_pixels;
		public TextureFormat format = TextureFormat.RGBA32;
		public Texture2D(int width, int height) { this.width = width; this.height = height; m_pixels = new Color[width * height]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }
		internal Texture2D() : this(2, 2) { }
		public void SetPixel(int x, int y, Color c) { m_pixels[y * width + x] = c; }
		public Color GetPixel(int x, int y) { return m_pixels[y * width + x]; }
		public Color[] GetPixels() { return (Color[])m_pixels.Clone(); }
		public void SetPixels(Color[] c) { m_pixels = (Color[])c.Clone(); }
		/// <summary>
		/// Both ReadPixels overloads and both Apply overloads do nothing in this stub, so the pixel
		/// array keeps its values; Unity copies the pixels from the active render target into the
		/// texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Resize(int w, int h) { width = w; height = h; m_pixels = new Color[w * h]; }
		/// <summary>
		/// The bytes are never decoded in this stub: the result is only whether data is non-empty,
		/// and the size and pixels stay unchanged; Unity decodes PNG or JPG data and resizes the
		/// texture to fit it.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		/// <summary>A minimal valid PNG header followed by the raw pixels (nothing is encoded).</summary>
		public byte[] EncodeToPNG()
		{
			byte[] b = new byte[8 + m_pixels.Length * 4];
			new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }.CopyTo(b, 0);
			for (int i = 0; i < m_pixels.Length; i++)
			{
				Color32 c = m_pixels[i];
				b[8 + i * 4] = c.r; b[9 + i * 4] = c.g; b[10 + i * 4] = c.b; b[11 + i * 4] = c.a;
			}
			return b;
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		/// <summary>What was last drawn into it (GL), for the Player's screen.</summary>
		public string contents;
		public RenderTextureFormat format;
		public int depth;
		bool m_created;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }
		public bool Create() { m_created = true; return true; }
		public bool IsCreated() { return m_created; }
		public void Release() { m_created = false; }
		public void DiscardContents() { }
		/// <summary>
		/// This stub makes a new texture on every call, and ReleaseTemporary does nothing; Unity
		/// hands out textures from a pool and takes them back on release.
		/// </summary>
		public static RenderTexture GetTemporary(int w, int h, int d = 0) { return new RenderTexture(w, h, d); }
		public static void ReleaseTemporary(RenderTexture t) { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
		public Shader shader = new Shader();
		int m_queue = -1;
		/// <summary>The material's own queue once set, else its shader's (2000 without one).</summary>
		public int renderQueue
		{
			get { return m_queue >= 0 ? m_queue : shader != null ? shader.renderQueue : 2000; }
			set { m_queue = value; }
		}
		/// <summary>A blank material (the placeholder of missing art), with a blank texture.</summary>
		Material() { SetTexture("_MainTex", new Texture2D()); }
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material source) { shader = source.shader; m_queue = source.m_queue; foreach (var kv in source.m_props) m_props[kv.Key] = kv.Value; name = source.name; }
		/// <summary>
		/// The shader source is not compiled in this stub: the text only becomes the new shader's
		/// name, and the material's own name stays empty; Unity builds a shader from the source.
		/// </summary>
		public Material(string contents) { shader = new Shader { name = contents }; }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		T Get<T>(string key, T def) { object v; return m_props.TryGetValue(key, out v) && v is T ? (T)v : def; }
		/// <summary>
		/// The result ignores the shader in this stub: _Color, _MainTex and _TintColor always count
		/// as present, and any other name only after it has been set; Unity asks the material's
		/// shader.
		/// </summary>
		public bool HasProperty(string n) { return m_props.ContainsKey(n) || n == "_Color" || n == "_MainTex" || n == "_TintColor"; }
		public void SetTexture(string n, Texture t) { m_props[n] = t; }
		public Texture GetTexture(string n) { return Get<Texture>(n, null); }
		public void SetColor(string n, Color c) { m_props[n] = c; }
		public Color GetColor(string n) { return Get(n, Color.white); }
		public void SetFloat(string n, float f) { m_props[n] = f; }
		public float GetFloat(string n) { return Get(n, 0f); }
		public void SetVector(string n, Vector4 v) { m_props[n] = v; }
		public Vector4 GetVector(string n) { return Get(n, Vector4.zero); }
		public void SetTextureOffset(string n, Vector2 o) { m_props[n + "_ST_off"] = o; }
		public Vector2 GetTextureOffset(string n) { return Get(n + "_ST_off", Vector2.zero); }
		public void SetTextureScale(string n, Vector2 s) { m_props[n + "_ST_scale"] = s; }
		public Vector2 GetTextureScale(string n) { return Get(n + "_ST_scale", Vector2.one); }
		public bool SetPass(int pass) { GL.s_pass = this; return true; }
		public void CopyPropertiesFromMaterial(Material m) { foreach (var kv in m.m_props) m_props[kv.Key] = kv.Value; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Vector2[] uv2 = new Vector2[0];
		public Color[] colors = new Color[0];
		public Color32[] colors32 = new Color32[0];
		public int[] triangles = new int[0];
		public Bounds bounds;
		public int vertexCount { get { return vertices.Length; } }
		/// <summary>
		/// Unlike Unity's Mesh.Clear, which empties all of the mesh's data, this stub leaves uv2,
		/// colors32 and bounds as they were.
		/// </summary>
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		/// <summary>
		/// This stub only fills the normals with zero vectors, one for each vertex; Unity works
		/// them out from the triangles.
		/// </summary>
		public void RecalculateNormals() { normals = new Vector3[vertices.Length]; }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
		public void MarkDynamic() { }
		public void Optimize() { }
	}

	public class Font : Object
	{
		public Material material;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows, receiveShadows;
		public Material[] sharedMaterials = new Material[0];
		public int sortingOrder;
		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { sharedMaterials = new[] { value }; }
		}
		/// <summary>Like the engine, the first read gives this renderer its own copy of the material.</summary>
		public Material material
		{
			get
			{
				if (sharedMaterials.Length == 0 || sharedMaterials[0] == null) sharedMaterials = new[] { new Material((Shader)null) { name = name } };
				else if (!m_own) { sharedMaterials[0] = new Material(sharedMaterials[0]) { name = sharedMaterials[0].name + " (Instance)" }; }
				m_own = true;
				return sharedMaterials[0];
			}
			set { sharedMaterials = new[] { value }; m_own = true; }
		}
		bool m_own;
		/// <summary>Like material: the first read gives this renderer its own copy of each material.</summary>
		public Material[] materials
		{
			get
			{
				if (sharedMaterials.Length == 0) { Material m = material; }
				else if (!m_own)
				{
					for (int i = 0; i < sharedMaterials.Length; i++)
						if (sharedMaterials[i] != null) sharedMaterials[i] = new Material(sharedMaterials[i]) { name = sharedMaterials[i].name + " (Instance)" };
					m_own = true;
				}
				return sharedMaterials;
			}
			set { sharedMaterials = value; m_own = true; }
		}
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		/// <summary>
		/// This stub returns a unit box at the transform's position; Unity gives the world-space
		/// bounds of what the renderer draws.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class MeshFilter : Component { public Mesh mesh; public Mesh sharedMesh { get { return mesh; } set { mesh = value; } } }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth, orthographicSize = 5f, aspect = 1.5f;
		public bool orthographic;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;
		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public static Camera main
		{
			get
			{
				foreach (Object o in Object.FindObjectsOfType(typeof(Camera))) if (((Camera)o).tag == "MainCamera" && ((Camera)o).enabled) return (Camera)o;
				return null;
			}
		}
		public static Camera current;
		public static Camera[] allCameras
		{
			get { List<Camera> l = new List<Camera>(); foreach (Object o in Object.FindObjectsOfType(typeof(Camera))) if (((Camera)o).enabled) l.Add((Camera)o); return l.ToArray(); }
		}
		public void CopyFrom(Camera o)
		{
			fieldOfView = o.fieldOfView; nearClipPlane = o.nearClipPlane; farClipPlane = o.farClipPlane; depth = o.depth;
			orthographic = o.orthographic; orthographicSize = o.orthographicSize; clearFlags = o.clearFlags; cullingMask = o.cullingMask;
			backgroundColor = o.backgroundColor; rect = o.rect; targetTexture = o.targetTexture; aspect = o.aspect;
			transform.position = o.transform.position; transform.rotation = o.transform.rotation;
		}
		public void Render() { }
		public Matrix4x4 projectionMatrix = Matrix4x4.identity;
		public Matrix4x4 worldToCameraMatrix { get { return transform.worldToLocalMatrix; } }
		/// <summary>Orthographic mapping of the camera's view to the screen (enough for the UI cameras).</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			float h = orthographic ? orthographicSize : 1f;
			Rect r = pixelRect;
			return new Vector3(r.x + r.width * 0.5f + l.x / h * r.height * 0.5f, r.y + r.height * 0.5f + l.y / h * r.height * 0.5f, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float h = orthographic ? orthographicSize : 1f;
			Rect r = pixelRect;
			return transform.TransformPoint(new Vector3((s.x - r.x - r.width * 0.5f) * h / (r.height * 0.5f), (s.y - r.y - r.height * 0.5f) * h / (r.height * 0.5f), s.z));
		}
		public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z)); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(s), transform.forward); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) { return origin + direction * d; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest box collider the ray meets within distance (of an active object, enabled, not a
		/// trigger, on a layer of the mask); a box is taken as not turned.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = float.PositiveInfinity, int layerMask = -1)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (Object o in Object.FindObjectsOfType(typeof(BoxCollider)))
			{
				BoxCollider c = (BoxCollider)o;
				float t;
				Vector3 n;
				if (!c.enabled || c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0 || !Enter(ray, c.bounds, out t, out n) || t > distance) continue;
				distance = t;
				found = true;
				hit = new RaycastHit { point = ray.GetPoint(t), normal = n, distance = t, collider = c };
			}
			return found;
		}

		/// <summary>Where a ray from outside enters a box (slab test), and the side it enters by.</summary>
		static bool Enter(Ray ray, Bounds b, out float enter, out Vector3 normal)
		{
			float tmin = 0f, tmax = float.PositiveInfinity;
			Vector3 mn = b.min, mx = b.max;
			enter = 0f;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Mathf.Abs(d) < 1e-8f)
				{
					if (o < mn[i] || o > mx[i]) return false;
					continue;
				}
				float t1 = (mn[i] - o) / d, t2 = (mx[i] - o) / d;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; normal = Vector3.zero; normal[i] = d > 0f ? -1f : 1f; }
				tmax = Mathf.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			enter = tmin;
			return true;
		}
		/// <summary>
		/// This stub always returns an empty array, even where Raycast would hit a box; Unity
		/// returns every collider the ray meets.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = -1) { return new RaycastHit[0]; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
	}
	public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	public class CharacterController : Collider
	{
		public float height = 2f, radius = 0.5f, slopeLimit = 45f, stepOffset = 0.3f;
		public Vector3 center;
		/// <summary>
		/// This stub never changes isGrounded, and Move below shifts the position by the whole
		/// motion with no collision and always reports None; Unity's controller stops at colliders
		/// and reports which sides it touched.
		/// </summary>
		public bool isGrounded = true;
		public CollisionFlags Move(Vector3 motion) { transform.position += motion; return CollisionFlags.None; }
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public float frameRate = 30f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f, time, weight, normalizedTime;
		public bool enabled;
		public WrapMode wrapMode;
		public int layer;
		public AnimationBlendMode blendMode;
		public float length { get { return clip == null ? 1f : clip.length; } }
	}

	/// <summary>Keeps clips and which one plays; a clip plays for its length in time.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		string m_playing;
		float m_start;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!m_states.TryGetValue(name, out s)) m_states[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
				return s;
			}
		}
		public IEnumerator GetEnumerator() { return m_states.Values.GetEnumerator(); }
		public int GetClipCount() { return m_states.Count; }
		public void AddClip(AnimationClip c, string name) { this[name].clip = c; }
		public void RemoveClip(string name) { m_states.Remove(name); }
		public AnimationClip GetClip(string name) { AnimationState s; return m_states.TryGetValue(name, out s) ? s.clip : null; }
		public bool Play() { return Play(clip != null ? clip.name : m_playing ?? ""); }
		public bool Play(string name) { this[name].enabled = true; m_playing = name; m_start = Time.time; return true; }
		public bool Play(string name, PlayMode mode) { return Play(name); }
		/// <summary>
		/// Every CrossFade overload ignores the fade time and mode in this stub, so the clip
		/// switches at once just as with Play; Unity blends from the old clip into the new one over
		/// the fade time.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fade) { Play(name); }
		public void CrossFade(string name, float fade, PlayMode mode) { Play(name); }
		/// <summary>
		/// This stub starts the clip at once instead of queueing it after the clip that is playing,
		/// and it returns the clip's own state; Unity waits for the current clip to finish and
		/// returns a copied state.
		/// </summary>
		public AnimationState PlayQueued(string name) { Play(name); return this[name]; }
		public void Stop() { m_playing = null; }
		public void Stop(string name) { if (m_playing == name) m_playing = null; }
		public void Sample() { }
		public bool isPlaying { get { return m_playing != null && IsPlaying(m_playing); } }
		public bool IsPlaying(string name)
		{
			if (m_playing != name) return false;
			AnimationState s = this[name];
			WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
			if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
			return (Time.time - m_start) * Math.Abs(s.speed) < s.length;
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
		public int samples = 44100, frequency = 44100, channels = 2;
	}

	/// <summary>Keeps what plays and where; timeSamples follows time.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, time;
		public bool loop, mute, playOnAwake = true;
		bool m_playing;
		float m_start;
		public bool isPlaying { get { return m_playing && (loop || clip == null || Time.time - m_start < clip.length); } }
		public int timeSamples
		{
			get { return clip == null ? 0 : (int)(((Time.time - m_start) % Math.Max(clip.length, 0.001f)) * clip.frequency); }
			set { if (clip != null) m_start = Time.time - (float)value / clip.frequency; }
		}
		public void Play() { m_playing = true; m_start = Time.time; }
		public void Stop() { m_playing = false; }
		/// <summary>
		/// In this stub Pause is the same as Stop, so a later Play restarts from the beginning; in
		/// Unity, Play after Pause carries on from where the clip stopped.
		/// </summary>
		public void Pause() { m_playing = false; }
		/// <summary>
		/// Both PlayOneShot overloads do nothing in this stub and leave isPlaying and timeSamples
		/// unchanged; Unity plays the clip over whatever the source is already playing.
		/// </summary>
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float v) { }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f, range = 10f;
	}

	/// <summary>Keeps the forced level of detail (-1: chosen by distance).</summary>
	public class LODGroup : Component
	{
		public int forcedLOD = -1;
		public void ForceLOD(int index) { forcedLOD = index; }
	}

	/// <summary>
	/// Immediate-mode drawing: nothing is drawn; the textures drawn this frame (the pass's main
	/// texture at each End) are kept for the Player's screen.
	/// </summary>
	public static class GL
	{
		internal static Material s_pass;
		static readonly List<string> s_drawn = new List<string>();
		/// <summary>The names of the textures drawn by the last frame's render pass.</summary>
		public static IList<string> Drawn { get { return s_drawn; } }
		internal static void BeginFrame() { s_drawn.Clear(); s_pass = null; }
		public const int TRIANGLES = 4, TRIANGLE_STRIP = 5, QUADS = 7, LINES = 1;
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void LoadIdentity() { }
		public static void LoadPixelMatrix() { }
		public static void LoadPixelMatrix(float l, float r, float b, float t) { }
		public static void Viewport(Rect r) { }
		static Vector2? s_firstUV;
		public static void Begin(int mode) { s_firstUV = null; }
		/// <summary>
		/// A draw into the active render texture is kept as that texture's contents (the pass's
		/// material and the first vertex's texture coordinates); one to the screen by its texture.
		/// </summary>
		public static void End()
		{
			if (RenderTexture.active != null)
			{
				Vector2 uv = s_firstUV ?? Vector2.zero;
				RenderTexture.active.contents = (s_pass == null ? "" : s_pass.name) + " at uv " + uv.x.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + " " + uv.y.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
				return;
			}
			Texture t = s_pass == null ? null : s_pass.mainTexture;
			if (t != null && !s_drawn.Contains(t.name)) s_drawn.Add(t.name);
		}
		public static void Color(Color c) { }
		public static void Vertex(Vector3 v) { }
		public static void Vertex3(float x, float y, float z) { }
		public static void TexCoord(Vector3 v) { }
		public static void TexCoord2(float x, float y) { if (s_firstUV == null) s_firstUV = new Vector2(x, y); }
		public static void MultMatrix(Matrix4x4 m) { }
		public static void Clear(bool depth, bool color, Color c) { }
	}

	/// <summary>The scene's render settings: the fog colour the game sets.</summary>
	public static class RenderSettings
	{
		public static Color fogColor = Color.gray;
		public static bool fog;
	}

	public static class Graphics
	{
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }
		public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void DrawTexture(Rect r, Texture t) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static Matrix4x4 matrix;
		public static void DrawWireCube(Vector3 c, Vector3 s) { }
		public static void DrawLine(Vector3 a, Vector3 b) { }
	}
}
