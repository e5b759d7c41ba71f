using UnityEngine;

/// <summary>
/// The bag's tab beside the party's tabs: one radio button (bagButton, Data 4) shown while
/// ShowBag asks; a touch on it is reported to the tap delegate.
/// </summary>
public class FieldPartyBagWindow : MonoBehaviour
{
	public UIAreaItemPanelRadioButton	bagPanel;

	private FieldCharacterTabWindow.TapCharacterTabDelegate	tapDelegate;
	private ColorChanger	colorChanger = new ColorChanger();

	void Start()
	{
		bagPanel.activeScriptWithMethodToInvoke = this;
		bagPanel.activeMethodToInvoke = "TapBagTab";
		bagPanel.gameObject.SetActive( false );
	}

	public void ShowBag( bool sw )
	{
		bagPanel.ResetNowTouchButtonFromOutside( true );
		bagPanel.gameObject.SetActive( sw );
		if( !sw ){
			tapDelegate = null;
		}
	}

	public void SetTapCharacterTabDelegate( FieldCharacterTabWindow.TapCharacterTabDelegate dlg )
	{
		tapDelegate = dlg;
	}

	/// <summary>The tab takes touches at full brightness, or none, dimmed.</summary>
	public void SetEnableTab( bool enable )
	{
		bagPanel.DisableListbaseItem( enable );
		bagPanel.ListSelectEnable( enable );
		colorChanger.ChangeBrightness( bagPanel.GetComponentsInChildren<UIWidget>( true ), enable ? 1f : ColorChangerSettings.DEFAULT_DARKNESS_RATE );
	}

	/// <summary>Called by the panel when the bag's tab is touched.</summary>
	private void TapBagTab()
	{
		UIRadioButton tab = bagPanel.nowTouchButton;
		if( tab != null && tapDelegate != null ){
			tapDelegate( tab );
		}
	}
}
