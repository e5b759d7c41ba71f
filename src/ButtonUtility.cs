using UnityEngine;

/// <summary>
/// Switches one button on or off: its colliders take touches or not, and its widgets are shown
/// bright or dimmed through the ColorChanger given.
/// </summary>
public class ButtonUtility
{
	GameObject button;
	bool isEnabled = true;

	public ButtonUtility(GameObject button)
	{
		this.button = button;
	}

	/// <summary>What the last SetEnable asked for (a new button is on).</summary>
	public bool IsEnabled
	{
		get { return isEnabled; }
	}

	public void SetEnable(bool enable, ColorChanger changer)
	{
		isEnabled = enable;
		GUIUtility3.SetEnableCollider(button, enable);
		changer.ChangeBrightness(button.GetComponentsInChildren<UIWidget>(true), enable ? 1f : ColorChangerSettings.DEFAULT_DARKNESS_RATE);
	}
}
