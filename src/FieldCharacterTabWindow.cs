using UnityEngine;

/// <summary>
/// The party members' tabs: a radio-button panel (tabPanel) whose buttons stand for the party
/// places (UIRadioButton.Data), each with a label (ListItemTag textList[0]). The label shows the
/// member's name and HP, or in the item kind the items carried. In tab mode a touched tab is
/// selected and reported to the tap delegate; otherwise the tabs only show the party.
/// </summary>
public class FieldCharacterTabWindow : MonoBehaviour
{
	public delegate void TapCharacterTabDelegate( UIRadioButton obj );

	private const int ITEM_MAX = 12;	// 一人の持てる数

	public UIAreaItemPanelRadioButton	tabPanel;

	private TapCharacterTabDelegate	tapDelegate;
	private bool					isItemKind;
	private bool					isTabMode;
	private ColorChanger			colorChanger = new ColorChanger();

	void Start()
	{
		tabPanel.activeScriptWithMethodToInvoke = this;
		tabPanel.activeMethodToInvoke = "TapCharacterTab";
		SetTabLabel();
		SetEnableTab( true );
	}

	/// <summary>The labels follow the party (HP, items) while the tabs are shown.</summary>
	void Update()
	{
		SetTabLabel();
	}

	/// <summary>
	/// The item kind shows the items carried instead of HP; tab mode lets the tabs be touched and
	/// selected.
	/// </summary>
	public void ChangeTabKind( bool itemKind, bool tabMode )
	{
		isItemKind = itemKind;
		isTabMode = tabMode;
		SetTabLabel();
		if( !isTabMode ){
			tabPanel.ResetNowTouchButtonFromOutside( true );
			tapDelegate = null;
		}
		SetEnableTab( isTabMode );
	}

	/// <summary>Marks the tab of a party place as the one selected.</summary>
	public void Selected( int index )
	{
		tabPanel.SetNowTouchButtonFromOutside( index );
	}

	public void SetTapCharacterTabDelegate( TapCharacterTabDelegate dlg )
	{
		tapDelegate = dlg;
	}

	/// <summary>Shows the tabs or hides them.</summary>
	public void MoveWindow( bool sw )
	{
		tabPanel.gameObject.SetActive( sw );
	}

	/// <summary>Tabs take touches (in tab mode) at full brightness, or none, dimmed.</summary>
	public void SetEnableTab( bool enable )
	{
		bool touch = enable && isTabMode;
		for( int i = 0; i < tabPanel.listItems.Length; i++ ){
			tabPanel.ListItemEnable( i, touch && GUIUtility3.IsPlayerIndex( tabPanel.listItems[i].Data ) );
		}
		tabPanel.ListSelectEnable( touch );
		colorChanger.ChangeBrightness( tabPanel.GetComponentsInChildren<UIWidget>( true ), enable ? 1f : ColorChangerSettings.DEFAULT_DARKNESS_RATE );
	}

	/// <summary>Called by the panel when a tab is touched.</summary>
	private void TapCharacterTab()
	{
		UIRadioButton tab = tabPanel.nowTouchButton;
		if( tab != null && tapDelegate != null ){
			tapDelegate( tab );
		}
	}

	private void SetTabLabel()
	{
		CUserData userData = dq_main.SaveData.UserData;
		for( int i = 0; i < tabPanel.listItems.Length; i++ ){
			UIRadioButton tab = tabPanel.listItems[i];
			bool isMember = GUIUtility3.IsPlayerIndex( tab.Data );
			tab.gameObject.SetActive( isMember );
			if( !isMember ){
				continue;
			}
			int cid = GUIUtility3.GetUnitIDByOrder( tab.Data );
			UILabel label = tab.GetComponent<ListItemTag>().textList[0];
			label.text = isItemKind
				? userData.GetName( cid ) + " " + userData.PartyItemData.CountNumChara( cid ) + "/" + ITEM_MAX
				: userData.GetName( cid ) + " HP " + userData.GetHp( cid, GETUSER_PARAM.GETUSER_PARAM_NOW );
		}
	}

	//-------------------------------------------------------------- the field menu's screens
	public delegate void ClickCharacterTabDelegate( int index );

	private TapCharacterTabDelegate		pressTrueDelegate;
	private ClickCharacterTabDelegate	clickDelegate;
	private ColorChanger				outsideColorChanger = new ColorChanger();

	/// <summary>The party place of the tab selected (-1 for none).</summary>
	public int GetSelectedIndex()
	{
		UIRadioButton tab = tabPanel.nowTouchButton;
		return ( tab != null ) ? tab.Data : tabPanel.selectBtnIndex;
	}

	/// <summary>The tabs take touches (in tab mode) or not, keeping their brightness.</summary>
	public void InputEnabled( bool enable )
	{
		tabPanel.ListSelectEnable( enable && isTabMode );
	}

	/// <summary>Told of a tab as soon as it is touched (before the tap delegate).</summary>
	public void SetPressTrueDelegateRadioButton( TapCharacterTabDelegate dlg )
	{
		pressTrueDelegate = dlg;
		tabPanel.activeMethodToInvoke = ( dlg != null ) ? "PressTrueCharacterTab" : "TapCharacterTab";
	}

	/// <summary>Told of a tab's place when the touch on it is released (a click).</summary>
	public void SetClickDelegate( ClickCharacterTabDelegate dlg )
	{
		clickDelegate = dlg;
		tabPanel.selectScriptWithMethodToInvoke = ( dlg != null ) ? this : null;
		tabPanel.selectMethodToInvoke = "ClickCharacterTab";
	}

	/// <summary>The sound a touch on a tab plays.</summary>
	public SystemSeCall.SystemSeId GetHoldSeRadioButton( int index )
	{
		return tabPanel.soundToPlay;
	}

	public void SetHoldSeRadioButton( SystemSeCall.SystemSeId se )
	{
		tabPanel.soundToPlay = se;
	}

	/// <summary>Every tab dimmed by rate (sw) or back to its colour.</summary>
	public void SetColorFromOutside( bool sw, float rate )
	{
		if( sw ){
			outsideColorChanger.ChangeBrightness( tabPanel.GetComponentsInChildren<UIWidget>( true ), rate );
		}
		else{
			outsideColorChanger.Revert();
		}
	}

	/// <summary>The tab of a party place dimmed by rate (sw) or back to its colour.</summary>
	public void SetColorFromOutside( int index, bool sw, float rate )
	{
		if( index < 0 || tabPanel.listItems.Length <= index ){
			return;
		}
		outsideColorChanger.ChangeBrightness( tabPanel.listItems[index].GetComponentsInChildren<UIWidget>( true ), sw ? rate : 1f );
	}

	/// <summary>Only the tab of a party place stays selected; none takes a touch.</summary>
	public void EnableCharacterTab( int index )
	{
		Selected( index );
		for( int i = 0; i < tabPanel.listItems.Length; i++ ){
			tabPanel.ListItemEnable( i, false );
		}
	}

	/// <summary>The tabs take touches again, the tab of a party place selected.</summary>
	public void RevertEnableCharacterTab( int index )
	{
		SetEnableTab( true );
		Selected( index );
	}

	/// <summary>Called by the panel when a tab is touched while a press delegate is set: it is told first, then the tap.</summary>
	private void PressTrueCharacterTab()
	{
		UIRadioButton tab = tabPanel.nowTouchButton;
		if( tab != null && pressTrueDelegate != null ){
			pressTrueDelegate( tab );
		}
		TapCharacterTab();
	}

	/// <summary>Called by the panel when the touch on a tab is released.</summary>
	private void ClickCharacterTab()
	{
		UIRadioButton tab = tabPanel.nowTouchButton;
		if( tab != null && clickDelegate != null ){
			clickDelegate( tab.Data );
		}
	}
}
