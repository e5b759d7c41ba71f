// Stand-in for the Unity engine: time, screen, application, input and the engine's log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>Time advances a fixed step per frame, so runs repeat exactly.</summary>
	public static class Time
	{
		public const float Step = 1f / 30f;
		static float s_time, s_real;
		static int s_frame;
		public static float timeScale = 1f;
		public static float time { get { return s_time; } }
		public static float deltaTime { get { return Step * timeScale; } }
		public static float unscaledDeltaTime { get { return Step; } }
		/// <summary>
		/// Advances by the fixed step each frame rather than with the wall clock as in Unity, and
		/// timeScale does not slow it.
		/// </summary>
		public static float realtimeSinceStartup { get { return s_real; } }
		public static float timeSinceLevelLoad { get { return s_time; } }
		public static int frameCount { get { return s_frame; } }
		internal static void Advance() { s_frame++; s_time += Step * timeScale; s_real += Step; }
		internal static void Reset() { s_time = 0f; s_real = 0f; s_frame = 0; timeScale = 1f; }
	}

	/// <summary>The game's fixed 960 x 640 landscape screen.</summary>
	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
		public static float dpi = 326f;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
		public static int sleepTimeout;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Spanish = 34, ChineseSimplified = 40, ChineseTraditional = 41 }
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public static class Application
	{
		/// <summary>The asset root (the repository's Assets folder); set by the Player.</summary>
		public static string dataPath = "";
		public static string persistentDataPath = "";
		public static string temporaryCachePath = "";
		public static string streamingAssetsPath = "";
		public static int targetFrameRate = -1;
		public static bool isPlaying = true;
		public static bool isEditor = false;
		public static bool runInBackground;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		/// <summary>The device's language; the Player sets it.</summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		/// <summary>
		/// Always false in this stub, while in Unity it reports an ongoing level load.
		/// </summary>
		public static bool isLoadingLevel { get { return false; } }
		public static string unityVersion { get { return "4.6.0"; } }

		/// <summary>Points the data folders at a root (a fresh temporary folder unless given).</summary>
		public static void SetFolders(string assets, string data)
		{
			dataPath = assets;
			streamingAssetsPath = Path.Combine(assets, "StreamingAssets");
			persistentDataPath = data;
			temporaryCachePath = Path.Combine(data, "cache");
			Directory.CreateDirectory(persistentDataPath);
			Directory.CreateDirectory(temporaryCachePath);
		}

		public static void LoadLevel(string name) { Engine.QueueLevel(name, false); }
		public static void LoadLevel(int index) { Engine.QueueLevel(index.ToString(), false); }
		public static void LoadLevelAdditive(string name) { Engine.QueueLevel(name, true); }
		/// <summary>
		/// Loads the level at once and returns an operation already done, whereas Unity loads over
		/// later frames.
		/// </summary>
		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			Engine.LoadLevelNow(name, true);
			return new AsyncOperation { isDone = true };
		}
		public static AsyncOperation LoadLevelAsync(string name)
		{
			// Only queues the load but still reports isDone as true, unlike Unity, where the
			// operation finishes later.
			Engine.QueueLevel(name, false);
			return new AsyncOperation { isDone = true };
		}
		public static void CaptureScreenshot(string filename)
		{
			// Nothing is drawn, so the capture is a blank placeholder file.
			Debug.Log("[engine] CaptureScreenshot " + filename);
			File.WriteAllBytes(Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename), new byte[0]);
		}
		/// <summary>
		/// Only logs the address, where Unity would open it in a browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("[engine] OpenURL " + url); }
		public static void Quit() { Debug.Log("[engine] Application.Quit"); Engine.RequestQuit(); }
	}

	public static class Debug
	{
		public static bool isDebugBuild = true;
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
		/// <summary>
		/// Does nothing in this stub, where Unity pauses the editor.
		/// </summary>
		public static void Break() { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c = default(Color), float d = 0f) { }
		public static void DrawRay(Vector3 a, Vector3 b, Color c = default(Color), float d = 0f) { }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97, Z = 122, Menu = 319, Mouse0 = 323, Mouse1 = 324 }

	/// <summary>
	/// Input as the Player feeds it: a touch held at a point (also seen as mouse button 0), moved
	/// and released, one step per frame.
	/// </summary>
	public static class Input
	{
		static readonly Queue<Touch?> s_feed = new Queue<Touch?>();
		static Touch? s_touch, s_prev;
		static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>(), s_keysDown = new HashSet<KeyCode>();
		public static bool multiTouchEnabled;

		/// <summary>Queues the touch state of the coming frames (null: no touch).</summary>
		public static void Feed(Touch? state) { s_feed.Enqueue(state); }
		/// <summary>Queues a key press for the next frame.</summary>
		public static void PressKey(KeyCode k) { s_keysDown.Add(k); s_keys.Add(k); }
		// Mouse buttons other than the touch's (1 right, 2 middle): held in the next frame, up the one after.
		static readonly HashSet<int> s_clicks = new HashSet<int>(), s_buttons = new HashSet<int>(), s_prevButtons = new HashSet<int>();
		/// <summary>Queues a click of mouse button 1 or 2 (for tests; a device has none).</summary>
		public static void ClickMouseButton(int b) { s_clicks.Add(b); }
		public static bool Idle { get { return s_feed.Count == 0; } }

		internal static void Reset() { s_feed.Clear(); s_touch = s_prev = null; s_keys.Clear(); s_keysDown.Clear(); s_clicks.Clear(); s_buttons.Clear(); s_prevButtons.Clear(); }
		internal static void BeginFrame()
		{
			s_prevButtons.Clear(); s_prevButtons.UnionWith(s_buttons);
			s_buttons.Clear(); s_buttons.UnionWith(s_clicks); s_clicks.Clear();
			s_prev = s_touch;
			if (s_feed.Count > 0) s_touch = s_feed.Dequeue();
			else if (s_touch.HasValue && s_touch.Value.phase == TouchPhase.Ended) s_touch = null;
			else if (s_touch.HasValue) { Touch t = s_touch.Value; t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; s_touch = t; }
		}
		internal static void EndFrame() { s_keysDown.Clear(); s_keys.Clear(); }

		public static int touchCount { get { return s_touch.HasValue ? 1 : 0; } }
		/// <summary>
		/// The index is ignored, so any index gives the single held touch.
		/// </summary>
		public static Touch GetTouch(int i) { return s_touch.Value; }
		public static Touch[] touches { get { return s_touch.HasValue ? new[] { s_touch.Value } : new Touch[0]; } }

		static bool Held { get { return s_touch.HasValue && s_touch.Value.phase != TouchPhase.Ended && s_touch.Value.phase != TouchPhase.Canceled; } }
		static bool WasHeld { get { return s_prev.HasValue && s_prev.Value.phase != TouchPhase.Ended && s_prev.Value.phase != TouchPhase.Canceled; } }
		public static bool GetMouseButton(int b) { return b == 0 ? Held : s_buttons.Contains(b); }
		public static bool GetMouseButtonDown(int b) { return b == 0 ? Held && !WasHeld : s_buttons.Contains(b) && !s_prevButtons.Contains(b); }
		public static bool GetMouseButtonUp(int b) { return b == 0 ? !Held && WasHeld : !s_buttons.Contains(b) && s_prevButtons.Contains(b); }
		public static Vector3 mousePosition
		{
			get { Touch? t = s_touch ?? s_prev; return t.HasValue ? new Vector3(t.Value.position.x, t.Value.position.y, 0f) : Vector3.zero; }
		}
		public static bool anyKey { get { return Held || s_keys.Count > 0; } }
		public static bool anyKeyDown { get { return (Held && !WasHeld) || s_keysDown.Count > 0; } }
		public static bool GetKey(KeyCode k) { return s_keys.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return s_keysDown.Contains(k); }
		/// <summary>
		/// Always false in this stub, unlike Unity, which reports the frame a key was released.
		/// </summary>
		public static bool GetKeyUp(KeyCode k) { return false; }
		/// <summary>
		/// A fixed reading of the device lying flat, unlike Unity, which reports the live
		/// accelerometer.
		/// </summary>
		public static Vector3 acceleration { get { return new Vector3(0f, 0f, -1f); } }
	}

	public static class Caching
	{
		public static bool ready = true;
		public static bool enabled = true;
		public static bool CleanCache() { return true; }
	}

	/// <summary>Device facts: the battery charge (0 to 1) is a plain value the Player may set.</summary>
	public static class SystemInfo
	{
		public static float batteryLevel = 1.0f;
	}

	public static class LayerMask
	{
		/// <summary>
		/// Unnamed layers get a made-up name here, where Unity returns an empty string.
		/// </summary>
		public static string LayerToName(int layer) { return layer == 0 ? "Default" : "Layer" + layer; }
		/// <summary>
		/// Every name but "Default" gives -1, where Unity resolves every named layer.
		/// </summary>
		public static int NameToLayer(string name) { return name == "Default" ? 0 : -1; }
	}

	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	/// <summary>
	/// The type argument is ignored, so no component is added as Unity would.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
