using UnityEngine;

/// <summary>
/// The radio-button list of a window: touches come from the game's input (held anywhere on the
/// screen), a selected button shows its check mark and blinks, a disabled one loses its collider.
/// </summary>
public class UIAreaItemPanelRadioButton : UIAreaItemPanelRadioButtonBase
{
	public delegate void OnActiveDelegate();

	private OnActiveDelegate twiceTapDelegate;

	/// <summary>Called on every double tap, besides the twice-tap method.</summary>
	public void SetTwiceTapDelegate(OnActiveDelegate dlg)
	{
		twiceTapDelegate = dlg;
	}

	/// <summary>Makes the button at index the one selected when the list is enabled again (none for an invalid index).</summary>
	public void SetFirstActiveRadioButton(int index)
	{
		if (index < 0 || index >= listItems.Length)
		{
			activeFirstButton = null;
			return;
		}
		activeFirstButton = listItems[index];
		ClearTouchInfo();
		SettingActiveFirstButton();
	}

	/// <summary>Enables or disables every button of the list.</summary>
	public void DisableListbaseItem(bool sw)
	{
		for (int i = 0; i < listItems.Length; i++)
		{
			ListItemEnable(i, sw);
		}
	}

	/// <summary>Enables or disables one button of the list.</summary>
	public void DisableListbaseItem(int index, bool sw)
	{
		ListItemEnable(index, sw);
	}

	protected override void SetButtonActive(UIRadioButton target, bool sw)
	{
		if (target != null)
		{
			// One row of a single-select list carries the mark.
			for (int i = 0; sw && !multiSelectFlag && i < listItems.Length; i++)
			{
				if (listItems[i] != null && listItems[i] != target) listItems[i].SetChecked(false);
			}
			target.SetChecked(sw);
		}
	}

	protected override bool GetControlIsEnabled(UIRadioButton target)
	{
		return target != null && target.collider != null && target.collider.enabled;
	}

	protected override void SetControlIsEnabled(UIRadioButton target, bool sw)
	{
		if (target != null && target.collider != null)
		{
			target.collider.enabled = sw;
		}
	}

	protected override void SetColor(UIRadioButton target, Color c)
	{
		if (target != null)
		{
			target.SetColor(c);
		}
	}

	/// <summary>True while the screen is held; the touch position follows it (the last one on release).</summary>
	protected override bool CheckTouch()
	{
		GameInputManager input = GameInputManager.Get();
		if (input.IsAnywherePress())
		{
			nowTouchPos = input.GetNowTouchPos();
			return true;
		}
		nowTouchPos = input.GetLastTouchPos();
		return false;
	}

	protected override bool IsTouchNow()
	{
		return GameInputManager.Get().IsAnywherePress();
	}

	protected override void OnTwiceTapTriggerActive()
	{
		if (twiceTapDelegate != null)
		{
			twiceTapDelegate();
		}
	}
}
