// Small replacement for the NGUI library: the UI camera's event sender, with this game's input locks,
// interface stack and extra messages (OnBlockInput, OnBeginInputUpdate, OnFlick, OnReleaseOff).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>This game's addition: eight flick directions clockwise from up (screen y up).</summary>
public enum UIFlickDir { None = -1, Up = 0, UpRight, Right, DownRight, Down, DownLeft, Left, UpLeft }

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos, lastPos, delta, totalDelta;
		public GameObject current, pressed;
		public float clickTime;
	}

	/// <summary>Locks held by the system rather than by a window.</summary>
	public enum SystemBlock { TouchBalloon, Me }

	public static GameObject fallThrough;
	/// <summary>This game's addition: the longest touch, in seconds, that still counts as a flick.</summary>
	public static float flickSec = 0.5f;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static Vector2 lastTouchPosition;
	public static RaycastHit lastHit;
	public static bool isBlockInputLog;
	public static Camera currentCamera;
	public static GameObject hoveredObject, selectedObject;

	public bool useMouse = true, useTouch = true, useKeyboard, useController;
	public int eventReceiverMask = -1;

	static readonly List<string> s_locks = new List<string>();
	static readonly List<SystemBlock> s_systemLocks = new List<SystemBlock>();
	static readonly List<Component> s_blocked = new List<Component>();
	static readonly List<object> s_interfaces = new List<object>();
	static int s_backFrame = -1;

	void Awake() { if (currentCamera == null) currentCamera = GetComponent<Camera>(); }

	void Update()
	{
		if (fallThrough != null) fallThrough.SendMessage("OnBeginInputUpdate", SendMessageOptions.DontRequireReceiver);
		// The device's back key (Escape), once a frame and not while input is locked: to the
		// battle's menu while its button is on, else to the screen on top of the interface stack.
		if (Input.GetKeyDown(KeyCode.Escape) && s_backFrame != Time.frameCount && !IsInputLocked)
		{
			s_backFrame = Time.frameCount;
			IPhysicalBackButton top = TopInterface as IPhysicalBackButton;
			if (BattleGUIMenu.Get().IsPhysicalButtonManager()) BattleGUIMenu.Get().PhysicalBackButton();
			else if (top != null) top.OnClickPhysicalBackButton();
		}
	}

	/// <summary>Clears the static state (tests start each from nothing).</summary>
	public static void ResetState()
	{
		s_locks.Clear(); s_systemLocks.Clear(); s_blocked.Clear(); s_interfaces.Clear(); s_backFrame = -1;
		fallThrough = null; currentTouch = new MouseOrTouch(); currentCamera = null; isBlockInputLog = false;
	}

	// ---------------------------------------------------------------- input locks
	public static bool IsInputLocked { get { return s_locks.Count > 0 || s_systemLocks.Count > 0; } }
	public static string LockHolders { get { return string.Join(", ", s_locks) + (s_systemLocks.Count > 0 ? " " + string.Join(", ", s_systemLocks) : ""); } }

	/// <summary>Locks input for one owner; a second lock by the same owner is the same lock.</summary>
	public static void LockInput(string owner)
	{
		if (isBlockInputLog) Debug.Log("UICamera.LockInput " + owner);
		if (s_locks.Contains(owner)) return;
		bool was = IsInputLocked;
		s_locks.Add(owner);
		if (!was) Block(true);
	}

	public static void UnlockInput(string owner)
	{
		if (isBlockInputLog) Debug.Log("UICamera.UnlockInput " + owner);
		if (!s_locks.Remove(owner)) return;
		if (!IsInputLocked) Block(false);
	}

	public static void SystemLockInput(SystemBlock b)
	{
		if (s_systemLocks.Contains(b)) return;
		bool was = IsInputLocked;
		s_systemLocks.Add(b);
		if (!was) Block(true);
	}

	public static void SystemUnlockInput(SystemBlock b)
	{
		if (!s_systemLocks.Remove(b)) return;
		if (!IsInputLocked) Block(false);
	}

	/// <summary>
	/// Sends OnBlockInput(true) to every receiver in the scene when input becomes locked, and
	/// OnBlockInput(false) to the same receivers when it opens again.
	/// </summary>
	static void Block(bool block)
	{
		if (block)
		{
			s_blocked.Clear();
			foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
			{
				MonoBehaviour mb = (MonoBehaviour)o;
				if (HasMethod(mb, "OnBlockInput")) s_blocked.Add(mb);
			}
			foreach (Component c in s_blocked.ToArray()) if (c != null) Engine.SendTo(c, "OnBlockInput", true);
		}
		else
		{
			Component[] list = s_blocked.ToArray();
			s_blocked.Clear();
			foreach (Component c in list) if (c != null) Engine.SendTo(c, "OnBlockInput", false);
		}
	}

	static bool HasMethod(object o, string name)
	{
		for (Type t = o.GetType(); t != null; t = t.BaseType)
			if (t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) != null) return true;
		return false;
	}

	// ---------------------------------------------------------------- interface stack (physical back key)
	public static void PushInterface(object handler) { s_interfaces.Remove(handler); s_interfaces.Add(handler); }
	public static void PopInterface(object handler) { s_interfaces.Remove(handler); }
	public static object TopInterface { get { return s_interfaces.Count > 0 ? s_interfaces[s_interfaces.Count - 1] : null; } }

	// ---------------------------------------------------------------- hits
	/// <summary>
	/// Finds the front-most enabled box collider under a screen point. UI coordinates have their
	/// origin at the screen's centre, one unit a pixel.
	/// </summary>
	public static bool Raycast(Vector3 inPos, ref RaycastHit hit)
	{
		Vector2 p = new Vector2(inPos.x - Screen.width * 0.5f, inPos.y - Screen.height * 0.5f);
		BoxCollider best = null;
		float bestZ = float.MaxValue;
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider)))
		{
			BoxCollider b = (BoxCollider)o;
			if (!b.enabled) continue;
			Bounds bd = b.bounds;
			if (p.x < bd.min.x || p.x > bd.max.x || p.y < bd.min.y || p.y > bd.max.y) continue;
			if (bd.center.z < bestZ) { bestZ = bd.center.z; best = b; }
		}
		if (best == null) return false;
		hit = new RaycastHit { collider = best, point = new Vector3(p.x, p.y, bestZ) };
		return true;
	}

	// ---------------------------------------------------------------- events (the Player's click)
	static void Notify(GameObject go, string message, object arg)
	{
		if (go == null) return;
		go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Presses and releases an object as a touch on it would: OnPress(true), OnPress(false),
	/// OnClick. Returns why it did not, or null.
	/// </summary>
	public static string Click(GameObject go)
	{
		string why = Press(go, true);
		if (why != null) return why;
		Press(go, false);
		Notify(go, "OnClick", null);
		return null;
	}

	/// <summary>Sends OnPress to an object (for a hold); returns why it did not, or null.</summary>
	public static string Press(GameObject go, bool pressed)
	{
		if (pressed)
		{
			if (go == null || !go.activeInHierarchy) return "not active";
			Collider c = go.GetComponent<Collider>();
			if (c == null || !c.enabled) return "no enabled collider";
			if (IsInputLocked) return "input locked (" + LockHolders.Trim() + ")";
			Vector3 pos = go.transform.position;
			currentTouch = new MouseOrTouch { current = go, pressed = go, pos = new Vector2(pos.x + Screen.width * 0.5f, pos.y + Screen.height * 0.5f), clickTime = Time.realtimeSinceStartup };
			lastTouchPosition = currentTouch.pos;
			lastHit = new RaycastHit { collider = c, point = pos };
		}
		Notify(go, "OnPress", pressed);
		return null;
	}

	/// <summary>Drags the pressed object (OnDrag with the step's delta).</summary>
	public static void Drag(GameObject go, Vector2 delta)
	{
		currentTouch.delta = delta;
		currentTouch.totalDelta += delta;
		currentTouch.pos += delta;
		lastTouchPosition = currentTouch.pos;
		Notify(go, "OnDrag", delta);
	}
}
