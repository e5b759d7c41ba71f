using System.Collections.Generic;

/// <summary>
/// The field's interface (pad, menu, talk balloons): the windows of a shop or the casino ask it to
/// hide its parts while they are open and to show them again when they close. It keeps the hide
/// requests of each pattern as a count, so nested requests pair up.
/// </summary>
public class FieldGUIManager
{
	/// <summary>What a hide request covers: the whole field interface, or the talk window only.</summary>
	public enum HideRequestPatturn
	{
		HideAll,
		Talk,
	}

	static FieldGUIManager instance = new FieldGUIManager();

	Dictionary<HideRequestPatturn, int> hideCount = new Dictionary<HideRequestPatturn, int>();

	public static FieldGUIManager Get()
	{
		return instance;
	}

	public void HideRequest(HideRequestPatturn pattern)
	{
		hideCount[pattern] = GetHideCount(pattern) + 1;
		UIDebug.Log("FieldGUIManager: hide " + pattern + " (" + hideCount[pattern] + ")");
	}

	/// <summary>Takes back one hide request of the pattern (none left: nothing changes).</summary>
	public void RestoreRequest(HideRequestPatturn pattern)
	{
		int count = GetHideCount(pattern);
		if (count > 0) {
			hideCount[pattern] = count - 1;
		}
		UIDebug.Log("FieldGUIManager: restore " + pattern + " (" + GetHideCount(pattern) + ")");
	}

	int GetHideCount(HideRequestPatturn pattern)
	{
		int count;
		hideCount.TryGetValue(pattern, out count);
		return count;
	}

	// ---- The field's parts the navigation, the balloons and the event scripts use ----

	/// <summary>The field menu (null while its view is not up).</summary>
	public static FieldGUIMenu GUIMenu
	{
		get { return FieldGUIMenu.Get(); }
	}

	static FieldGUIPad guiPad = new FieldGUIPad();

	/// <summary>The touch pad.</summary>
	public static FieldGUIPad GUIPad
	{
		get { return guiPad; }
	}

	/// <summary>The talk balloons' control (on the balloon manager's view; null while it is not open).</summary>
	public static TalkBalloonControl GUIBalloon
	{
		get
		{
			BalloonManager manager = BalloonManager.Get();
			return (manager != null) ? manager.GetComponent<TalkBalloonControl>() : null;
		}
	}

	/// <summary>The navigation prompt window (null while it is not open).</summary>
	public static FieldGUISmallMessage GUISmallMsg
	{
		get { return FieldGUISmallMessage.Get(); }
	}

	/// <summary>The touch-anywhere input of the field (null while there is none).</summary>
	public static AnyTouchInput GUIAnyTouch
	{
		get { return (AnyTouchInput)UnityEngine.Object.FindObjectOfType(typeof(AnyTouchInput)); }
	}

	/// <summary>Opens the staff roll (its resident view), which the ending movie then starts.</summary>
	public void OpenStaffRoll()
	{
		UnityEngine.GameObject go = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(NGUIResource.Instance.GetPrefabResource(STAFF_ROLL_PREFAB));
		go.name = "StaffRollUI";
	}

	const string STAFF_ROLL_PREFAB = "NGUI/Field/Ending/StaffRollUI";
}
