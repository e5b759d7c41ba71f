// Stand-in for the Unity engine: Resources, AssetBundle and WWW read files under Assets/; missing art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] m_bytes = new byte[0];
		public TextAsset() { }
		internal TextAsset(string name, byte[] bytes) { this.name = name; m_bytes = bytes; }
		public byte[] bytes { get { return m_bytes; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes); } }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	/// <summary>Looks files up under the asset root and makes blank placeholders for missing art.</summary>
	public static class AssetFiles
	{
		/// <summary>True for the kinds of asset that are art (drawn or played, never read by the game's logic).</summary>
		public static bool IsArt(Type t)
		{
			return typeof(Texture).IsAssignableFrom(t) || typeof(Material).IsAssignableFrom(t) || typeof(Shader).IsAssignableFrom(t)
				|| typeof(Mesh).IsAssignableFrom(t) || typeof(AudioClip).IsAssignableFrom(t) || typeof(AnimationClip).IsAssignableFrom(t)
				|| typeof(Font).IsAssignableFrom(t) || t.Name == "UIAtlas" || t.Name == "UIFont";
		}

		/// <summary>A blank placeholder of an art type, named after what was asked for.</summary>
		public static Object Placeholder(string name, Type t)
		{
			if (typeof(Component).IsAssignableFrom(t))
			{
				GameObject go = Engine.NewAssetObject(Path.GetFileName(name));
				return go.AddComponent(t);
			}
			if (t == typeof(Object) || t == typeof(GameObject)) return Engine.NewAssetObject(Path.GetFileName(name));
			Object o = (Object)Activator.CreateInstance(t, true);
			o.name = Path.GetFileName(name);
			// A blank material's blank texture goes by the material's name.
			Material mat = o as Material;
			if (mat != null && mat.mainTexture != null) mat.mainTexture.name = o.name;
			return o;
		}

		/// <summary>Reads an asset file: a view becomes a prefab, anything else a TextAsset.</summary>
		public static Object Read(string file, Type type)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			if (ViewFile.IsView(file)) return ViewFile.Load(file);
			return new TextAsset(name, File.ReadAllBytes(file));
		}
	}

	public static class Resources
	{
		static readonly string[] s_ext = { "", ".txt", ".bytes", ".view", ".prefab" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			string root = Path.Combine(Application.dataPath, "Resources");
			foreach (string ext in s_ext)
			{
				string f = Path.Combine(root, path + ext);
				if (File.Exists(f))
				{
					Object o = AssetFiles.Read(f, type);
					if (type.IsInstanceOfType(o)) return o;
					GameObject go = o as GameObject;
					if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
				}
			}
			if (AssetFiles.IsArt(type) || type == typeof(Object))
			{
				Debug.Log("[engine] placeholder for missing art Resources/" + path);
				// A missing art asset gives a blank placeholder here, and an untyped Load a blank
				// texture; Unity's Resources.Load returns null for a path it does not find.
				return AssetFiles.Placeholder(path, type == typeof(Object) ? typeof(Texture2D) : type);
			}
			return null;
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		/// <summary>
		/// Unloading does nothing in this stub and the operation is done at once; Unity frees
		/// assets that nothing references.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
		public static void UnloadAsset(Object o) { }
	}

	/// <summary>
	/// A bundle read from a file: a view file gives its prefab as the main asset; a missing bundle
	/// (art) is a blank placeholder whose assets are blank placeholders too.
	/// </summary>
	public class AssetBundle : Object
	{
		readonly string m_file;
		Object m_main;
		bool m_placeholder;

		internal AssetBundle(string file, bool placeholder)
		{
			m_file = file;
			name = Path.GetFileName(file);
			m_placeholder = placeholder;
		}

		public Object mainAsset
		{
			get
			{
				if (m_main == null)
					m_main = m_placeholder ? AssetFiles.Placeholder(Path.GetFileNameWithoutExtension(m_file), typeof(GameObject)) : AssetFiles.Read(m_file, typeof(Object));
				return m_main;
			}
		}

		public bool Contains(string assetName) { return Load(assetName, typeof(Object)) != null; }
		public Object Load(string assetName) { return Load(assetName, typeof(Object)); }
		public Object Load(string assetName, Type type)
		{
			GameObject root = mainAsset as GameObject;
			if (root != null)
			{
				Transform t = root.name == assetName ? root.transform : root.transform.Find(assetName);
				if (t != null)
				{
					if (type.IsInstanceOfType(t.gameObject)) return t.gameObject;
					Component c = t.gameObject.GetComponent(type);
					if (c != null) return c;
				}
			}
			string side = Path.Combine(Path.GetDirectoryName(m_file), assetName);
			if (!m_placeholder && File.Exists(side)) return AssetFiles.Read(side, type);
			if (m_placeholder || AssetFiles.IsArt(type)) return AssetFiles.Placeholder(assetName, type == typeof(Object) ? typeof(GameObject) : type);
			return null;
		}
		public Object[] LoadAll() { return LoadAll(typeof(Object)); }
		/// <summary>
		/// The bundle's objects of a type; for an art type (clips, textures, ...) the ones its objects
		/// hold in their fields (an Animation's clip).
		/// </summary>
		public Object[] LoadAll(Type type)
		{
			List<Object> list = new List<Object>();
			GameObject root = mainAsset as GameObject;
			if (root != null)
				foreach (Component c in root.GetComponentsInChildren(typeof(Component), true))
				{
					if (type.IsInstanceOfType(c)) list.Add(c);
					else if (c is Transform && type.IsInstanceOfType(c.gameObject)) list.Add(c.gameObject);
					else if (AssetFiles.IsArt(type))
						foreach (System.Reflection.FieldInfo f in c.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
						{
							Object o = f.GetValue(c) as Object;
							if (type.IsInstanceOfType(o) && !list.Contains(o)) list.Add(o);
						}
				}
			return list.ToArray();
		}
		public AssetBundleRequest LoadAsync(string assetName, Type type) { return new AssetBundleRequest { asset = Load(assetName, type), isDone = true }; }
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects && m_main != null) Engine.DestroyNow(m_main);
			m_main = null;
		}
		public static AssetBundle CreateFromFile(string path) { return File.Exists(path) ? new AssetBundle(path, false) : null; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset;
	}

	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string key, string value) { fields[key] = value; }
		public void AddField(string key, int value) { fields[key] = value.ToString(); }
	}

	/// <summary>
	/// Reads "file://" paths and "jar:file://APK!/assets/..." entries (the APK is a folder here) at
	/// once; "http://" reaches only this machine.
	/// </summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient s_http = new HttpClient();
		byte[] m_bytes;
		string m_error;
		string m_file;
		AssetBundle m_bundle;
		public ThreadPriority threadPriority = ThreadPriority.Normal;
		public readonly string url;

		public WWW(string url) : this(url, (byte[])null) { }
		public WWW(string url, WWWForm form) : this(url, FormBody(form)) { }
		public WWW(string url, byte[] postData)
		{
			this.url = url;
			try
			{
				if (url.StartsWith("http://") || url.StartsWith("https://")) Http(url, postData);
				else ReadFile(LocalPath(url));
			}
			catch (Exception e)
			{
				m_error = e.Message;
			}
		}

		static byte[] FormBody(WWWForm form)
		{
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, string> kv in form.fields) parts.Add(Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value));
			return System.Text.Encoding.UTF8.GetBytes(string.Join("&", parts));
		}

		/// <summary>
		/// The version is ignored and nothing is cached, unlike Unity, which keeps the bundle in
		/// its cache under that version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }

		/// <summary>Maps a URL to a file of this machine.</summary>
		public static string LocalPath(string url)
		{
			string p = url;
			if (p.StartsWith("jar:")) p = p.Substring(4);
			if (p.StartsWith("file://")) p = p.Substring(7);
			int bang = p.IndexOf("!/");
			if (bang >= 0)
			{
				string inner = p.Substring(bang + 2);
				if (inner.StartsWith("assets/")) inner = inner.Substring(7);
				p = Path.Combine(p.Substring(0, bang), inner);
			}
			return p;
		}

		void ReadFile(string file)
		{
			m_file = file;
			if (File.Exists(file)) { m_bytes = File.ReadAllBytes(file); return; }
			if (file.EndsWith(".unity3d"))
			{
				// A bundle that is not shipped is art: a blank placeholder.
				Debug.Log("[engine] placeholder for missing art " + Path.GetFileName(file));
				m_bundle = new AssetBundle(file, true);
				m_bytes = new byte[0];
				return;
			}
			m_error = "Couldn't open file " + file;
		}

		void Http(string u, byte[] post)
		{
			Uri uri = new Uri(u);
			// Only loopback hosts are reached and the request blocks until it ends, where Unity's
			// WWW reaches any host in the background.
			if (!uri.IsLoopback) { m_error = "Couldn't resolve host " + uri.Host; return; }
			HttpResponseMessage r = post == null ? s_http.GetAsync(uri).Result
				: s_http.PostAsync(uri, new ByteArrayContent(post) { Headers = { { "Content-Type", "application/x-www-form-urlencoded" } } }).Result;
			m_bytes = r.Content.ReadAsByteArrayAsync().Result;
			if (!r.IsSuccessStatusCode) m_error = ((int)r.StatusCode) + " " + r.ReasonPhrase;
		}

		/// <summary>
		/// Every request here ends inside the constructor, so isDone is always true and progress
		/// always 1, unlike Unity, where both change while the download runs.
		/// </summary>
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public string error { get { return m_error; } }
		public byte[] bytes { get { return m_bytes; } }
		public int size { get { return m_bytes == null ? 0 : m_bytes.Length; } }
		public string text { get { return m_bytes == null ? "" : System.Text.Encoding.UTF8.GetString(m_bytes); } }
		public AssetBundle assetBundle
		{
			get
			{
				if (m_bundle == null && m_error == null && m_file != null) m_bundle = new AssetBundle(m_file, false);
				return m_bundle;
			}
		}
		/// <summary>
		/// The downloaded bytes are ignored and a new blank 2x2 texture comes back, where Unity
		/// decodes the image it fetched.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(2, 2); } }
		public void Dispose() { }
	}
}
