// The Player: plays the Unity player's part. It starts a scene, runs frames, feeds scripted input
// and prints the log and the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Player
{
	/// <summary>One run of the game: a scene started on the engine stand-in and the script's commands.</summary>
	public class Session
	{
		public readonly TextWriter Out;
		public bool Quit { get; private set; }

		public Session(TextWriter output)
		{
			Out = output;
		}

		/// <summary>The repository's folder (the one holding Assets/), found from the program's folder.</summary>
		public static string FindRoot()
		{
			for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "Assets")) && Directory.Exists(Path.Combine(d.FullName, "stubs")))
					return d.FullName;
			throw new DirectoryNotFoundException("no Assets folder above " + AppContext.BaseDirectory);
		}

		/// <summary>Resets the engine, points it at the assets and a data folder, and loads the scene.</summary>
		public void Start(string scene, string dataFolder)
		{
			Engine.Reset();
			UICamera.ResetState();
			string root = FindRoot();
			if (dataFolder == null)
				dataFolder = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Application.SetFolders(Path.Combine(root, "Assets"), dataFolder);
			Engine.SceneBuilder = BuildScene;
			Out.WriteLine("[player] data folder " + dataFolder);
			// A scene started by name finds the system save on the device, as after the game's start.
			dq_main.SystemSaveData.Load();
			Engine.LoadLevelNow(scene, false);
		}

		/// <summary>
		/// The main scene DebugMain holds one object with the game's main component; a test scene
		/// is named by its MonoBehaviour and holds one object with it, unless it has more objects:
		/// then it ships as a view, Assets/Scenes/NAME.view, instantiated under the scene's name.
		/// Other scenes are maps (art).
		/// </summary>
		static bool BuildScene(string name)
		{
			string sceneView = System.IO.Path.Combine(Application.dataPath, "Scenes", name + ".view");
			if (File.Exists(sceneView))
			{
				UnityEngine.Object.Instantiate(ViewFile.Load(sceneView)).name = name;
				return true;
			}
			string component = name == "DebugMain" ? "main" : name;
			Type t = Engine.FindType(component);
			if (t != null && typeof(MonoBehaviour).IsAssignableFrom(t))
			{
				new GameObject(component).AddComponent(t);
				return true;
			}
			// Any other scene is a map, which is art: a blank root with the MapSource every map
			// scene has, marked as a world area for the world scenes (worldNN, wm03, wm04).
			MapSource source = new GameObject(name).AddComponent<MapSource>();
			source.worldArea = name.StartsWith("world") || name.StartsWith("wm");
			return true;
		}

		public void RunFrames(int n)
		{
			for (int i = 0; i < n && !Quit; i++)
			{
				try
				{
					Engine.Frame();
				}
				catch (Engine.EngineQuit)
				{
					Quit = true;
					Out.WriteLine("[player] the game quit");
				}
			}
		}

		/// <summary>Runs one command line; false for an unknown command.</summary>
		public bool Run(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return true;
			string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			string rest = line.Substring(w[0].Length).Trim();
			switch (w[0])
			{
				case "frames":
					RunFrames(int.Parse(w[1]));
					return true;
				case "click":
					Click(rest);
					return true;
				case "hold":
					Hold(rest.Substring(0, rest.LastIndexOf(' ')).Trim(), int.Parse(w[w.Length - 1]));
					return true;
				case "touch":
					Touch(F(w[1]), F(w[2]));
					return true;
				case "drag":
					Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4]));
					return true;
				case "open":
					Open(rest);
					return true;
				case "preload":
					Preload(rest);
					return true;
				case "rightclick":
					Input.ClickMouseButton(1);
					Out.WriteLine("[player] right click");
					RunFrames(2);
					return true;
				case "back":
					// The device's back key, Escape as the engine reports it: down one frame, up the next.
					Input.PressKey(KeyCode.Escape);
					Out.WriteLine("[player] back key");
					RunFrames(2);
					return true;
				case "pause":
				case "resume":
					Pause(w[0] == "pause");
					return true;
				case "send":
					string[] a = rest.Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
					Send(a[0], a[1], a.Length > 2 ? a[2].Trim() : "");
					return true;
				case "type":
					TouchScreenKeyboard.Type(rest);
					Out.WriteLine("[player] type \"" + rest + "\"");
					RunFrames(1);
					return true;
				case "screen":
					Out.Write(Screen());
					return true;
				case "quit":
					DoQuit();
					return true;
			}
			Out.WriteLine("[player] unknown command: " + line);
			return false;
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>Finds an active object by its path from a scene root ("Root/child/grandchild").</summary>
		public static GameObject FindObject(string path)
		{
			string[] parts = path.Split(new[] { '/' }, 2);
			foreach (GameObject r in Engine.Roots())
			{
				if (r.name != parts[0] || !r.activeInHierarchy) continue;
				if (parts.Length == 1) return r;
				Transform t = r.transform.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			foreach (GameObject r in Engine.Roots())
			{
				Transform t = FindDeep(r.transform, path);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		static Transform FindDeep(Transform t, string path)
		{
			if (!t.gameObject.activeInHierarchy) return null;
			Transform hit = t.Find(path);
			if (hit != null && hit.gameObject.activeInHierarchy) return hit;
			foreach (Transform c in t)
			{
				hit = FindDeep(c, path);
				if (hit != null) return hit;
			}
			return null;
		}

		/// <summary>
		/// Presses and releases an object as NGUI's UICamera would; a path that names no object is
		/// taken as the text of an immediate-mode GUI button. One frame runs after it.
		/// </summary>
		void Click(string path)
		{
			GameObject go = FindObject(path);
			if (go == null)
			{
				Out.WriteLine("[player] click GUI button \"" + path + "\"");
				GUI.Press(path);
			}
			else
			{
				string why = UICamera.Click(go);
				Out.WriteLine("[player] click " + path + (why == null ? "" : ": refused, " + why));
			}
			RunFrames(1);
		}

		/// <summary>
		/// Sends a named message with a text to an object, as the device's native side does
		/// (UnitySendMessage); one frame runs after it.
		/// </summary>
		void Send(string path, string method, string text)
		{
			GameObject go = FindObject(path);
			if (go == null) { Out.WriteLine("[player] send " + path + ": no such object"); return; }
			Out.WriteLine("[player] send " + method + " to " + path);
			go.SendMessage(method, text);
			RunFrames(1);
		}

		/// <summary>Holds a press on an object for some frames, then releases it.</summary>
		void Hold(string path, int frames)
		{
			GameObject go = FindObject(path);
			if (go == null) { Out.WriteLine("[player] hold " + path + ": no such object"); return; }
			string why = UICamera.Press(go, true);
			Out.WriteLine("[player] hold " + path + " for " + frames + " frames" + (why == null ? "" : ": refused, " + why));
			if (why != null) return;
			RunFrames(frames);
			UICamera.Press(go, false);
			RunFrames(1);
		}

		void Touch(float x, float y)
		{
			Input.Feed(new UnityEngine.Touch { position = new Vector2(x, y), phase = TouchPhase.Began });
			Input.Feed(new UnityEngine.Touch { position = new Vector2(x, y), phase = TouchPhase.Ended });
			RunFrames(2);
		}

		/// <summary>A touch that begins at one point, moves in a straight line for four frames and lifts at the other.</summary>
		void Drag(float x1, float y1, float x2, float y2)
		{
			const int steps = 4;
			Vector2 last = new Vector2(x1, y1);
			Input.Feed(new UnityEngine.Touch { position = last, phase = TouchPhase.Began });
			for (int i = 1; i <= steps; i++)
			{
				Vector2 p = Vector2.Lerp(new Vector2(x1, y1), new Vector2(x2, y2), (float)i / steps);
				Input.Feed(new UnityEngine.Touch { position = p, deltaPosition = p - last, phase = i == steps ? TouchPhase.Ended : TouchPhase.Moved });
				last = p;
			}
			RunFrames(steps + 1);
		}

		/// <summary>Instantiates the view at an asset path (as the scene or the missing caller would), then runs a frame.</summary>
		void Open(string assetPath)
		{
			string file = Path.Combine(Application.dataPath, "Data", assetPath + ".unity3d");
			if (!File.Exists(file)) { Out.WriteLine("[player] open " + assetPath + ": no view"); return; }
			GameObject prefab = (GameObject)new WWW("file://" + file).assetBundle.mainAsset;
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
			go.name = prefab.name;
			Out.WriteLine("[player] open " + assetPath);
			RunFrames(1);
		}

		/// <summary>
		/// Loads the bundles the setting file at asset path PATH names through the game's
		/// AssetBundleAnalysisObject, as its caller (not in this code) would; runs frames until
		/// they are in, or until the asset manager has nothing more to read (a file that could not
		/// be read, after the loader's own error), and names the files that did not load.
		/// </summary>
		void Preload(string path)
		{
			string file = Path.Combine(Application.dataPath, "Data", path);
			AssetBundleAnalysisObject setting = new AssetBundleAnalysisObject(file);
			if (!File.Exists(file) || !setting.LoadAsync(false)) { Out.WriteLine("[player] preload " + path + ": not a setting file"); return; }
			int frames = 0;
			for (; setting.IsLoadBusy() && App.assetManager.isLoading && !Quit; frames++) RunFrames(1);
			setting.ReleaseDeleteLock();
			List<string> missing = new List<string>();
			foreach (string l in File.ReadAllLines(file).Skip(2))
			{
				AssetAccessor a = l.Length == 0 ? null : App.assetManager.LoadDataAsync(l.Replace("\\", "/"), true);
				if (l.Length > 0 && (a == null || !a.isLoaded)) missing.Add(l);
			}
			Out.WriteLine("[player] preload " + path + (missing.Count == 0 ? ": loaded" : ": stopped") + " after " + frames + " frames" + (missing.Count == 0 ? "" : ", did not load " + string.Join(", ", missing)));
		}

		/// <summary>The device sends the game to the background (or brings it back): every script gets OnApplicationPause, as the engine sends it.</summary>
		void Pause(bool pause)
		{
			Out.WriteLine("[player] " + (pause ? "pause" : "resume"));
			Engine.SendToScripts("OnApplicationPause", pause);
		}

		void DoQuit()
		{
			Engine.Quit();
			Quit = true;
			Out.WriteLine("[player] quit");
		}

		/// <summary>
		/// What a person would see: every active object under the scene's roots that shows
		/// something (a label's text, a sprite's name, a button that takes a press, a 3D mesh or
		/// camera with its place, the motions of an animation), indented by depth, the text of the
		/// immediate-mode GUI, and the textures drawn directly (GL).
		/// </summary>
		public string Screen()
		{
			StringBuilder sb = new StringBuilder("[screen]\n");
			foreach (GameObject r in Engine.Roots()) Describe(r.transform, 0, sb);
			foreach (string s in GUI.Shown) sb.Append("  gui ").Append(s).Append('\n');
			foreach (string s in GL.Drawn) sb.Append("  drawn ").Append(s).Append('\n');
			return sb.ToString();
		}

		static void Describe(Transform t, int depth, StringBuilder sb)
		{
			GameObject go = t.gameObject;
			if (!go.activeInHierarchy) return;
			List<string> shows = new List<string>();
			// A widget is drawn by its panel, and with the panel's alpha.
			UIPanel panel = UIPanel.Find(t);
			foreach (Component c in go.GetComponents<Component>())
			{
				if (panel != null && panel.alpha <= 0f) break;
				if (c is UILabel && ((UILabel)c).enabled && ((UILabel)c).color.a > 0f) shows.Add("label \"" + ((UILabel)c).text.Replace("\n", "\\n") + "\"" + Replaced(((UILabel)c).font));
				else if (c is UISprite && ((UISprite)c).enabled && ((UISprite)c).color.a > 0f && ((UISprite)c).spriteName.Length > 0) shows.Add("sprite " + ((UISprite)c).spriteName);
			}
			Renderer mesh = go.GetComponent<Renderer>();
			if (mesh != null && mesh.enabled) shows.Add("mesh" + Place(t) + Shape(go.GetComponent<MeshFilter>()) + Materials(mesh));
			Animation anim = go.GetComponent<Animation>();
			if (anim != null && anim.GetClipCount() > 0) shows.Add("motions" + Motions(anim));
			Camera cam = go.GetComponent<Camera>();
			if (cam != null && cam.enabled && !cam.orthographic) shows.Add("camera" + Place(t));
			Collider col = go.GetComponent<Collider>();
			if (col != null && col.enabled && (go.GetComponent("UIButtonInvoke") != null || go.GetComponent<UIButtonMessage>() != null || go.GetComponent<UIImageButton>() != null))
				shows.Add("[button]");
			int next = depth;
			if (shows.Count > 0)
			{
				sb.Append(new string(' ', 2 + depth * 2)).Append(PathOf(t)).Append(": ").Append(string.Join(" ", shows)).Append('\n');
				next = depth + 1;
			}
			foreach (Transform c in t) Describe(c, next, sb);
		}

		/// <summary>The font a label is drawn in when its own font has a replacement.</summary>
		static string Replaced(UIFont font)
		{
			return font == null || font.replacement == null ? "" : " in " + font.replacement.name;
		}

		static string N(float f) { return (Mathf.Round(f * 100f) / 100f + 0f).ToString("0.##", CultureInfo.InvariantCulture); }

		/// <summary>Where a 3D object stands in the world, and how it is turned when it is.</summary>
		static string Place(Transform t)
		{
			Vector3 p = t.position, e = t.eulerAngles;
			string s = " at " + N(p.x) + " " + N(p.y) + " " + N(p.z);
			if (Mathf.Round(e.x) % 360 != 0 || Mathf.Round(e.y) % 360 != 0 || Mathf.Round(e.z) % 360 != 0)
				s += " turned " + N(Mathf.Round(e.x)) + " " + N(Mathf.Round(e.y)) + " " + N(Mathf.Round(e.z));
			return s;
		}

		/// <summary>How many vertices a built mesh has and how high they lie (in its own space).</summary>
		static string Shape(MeshFilter f)
		{
			if (f == null || f.mesh == null || f.mesh.vertexCount == 0) return "";
			float lo = f.mesh.vertices.Min(v => v.y), hi = f.mesh.vertices.Max(v => v.y);
			return ", " + f.mesh.vertexCount + " vertices at y " + N(lo) + (hi > lo ? " to " + N(hi) : "");
		}

		/// <summary>A mesh's materials: the name, then what differs from a plain opaque one.</summary>
		static string Materials(Renderer r)
		{
			StringBuilder sb = new StringBuilder();
			foreach (Material m in r.sharedMaterials)
			{
				if (m == null) continue;
				sb.Append(" [").Append(m.name.Replace(" (Instance)", ""));
				if (m.color.a < 1f) sb.Append(" alpha ").Append(N(m.color.a));
				Vector2 off = m.mainTextureOffset;
				if (off != Vector2.zero) sb.Append(" offset ").Append(N(off.x)).Append(' ').Append(N(off.y));
				if (m.renderQueue != 2000) sb.Append(" queue ").Append(m.renderQueue);
				if (m.mainTexture is RenderTexture) sb.Append(" render texture").Append(((RenderTexture)m.mainTexture).contents == null ? "" : " of " + ((RenderTexture)m.mainTexture).contents.Replace(" (Instance)", ""));
				sb.Append(']');
			}
			return sb.ToString();
		}

		/// <summary>The motions an Animation holds, with the speed of those not at 1.</summary>
		static string Motions(Animation anim)
		{
			StringBuilder sb = new StringBuilder();
			foreach (AnimationState st in anim)
			{
				sb.Append(' ').Append(st.name);
				if (st.speed != 1f) sb.Append(" x").Append(N(st.speed));
			}
			return sb.ToString();
		}

		static string PathOf(Transform t)
		{
			string p = t.name;
			for (Transform u = t.parent; u != null; u = u.parent) p = u.name + "/" + p;
			return p;
		}
	}
}
