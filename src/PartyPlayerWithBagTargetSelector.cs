using UnityEngine;

/// <summary>
/// Picks a party member or the bag through a radio-button panel whose buttons stand for the party
/// places 0 to 3 and the bag 4 (UIRadioButton.Data). A touch calls the window's ActiveItemChar,
/// which reports the place to the select delegate; a second touch calls TwiceTapChar, which
/// reports it to the decide delegate.
/// </summary>
public class PartyPlayerWithBagTargetSelector
{
	private PrefabChildTag				prefabTag;
	private UIAreaItemPanelRadioButton	partySelectArea;
	private SelectCharacterSelector		selectDelegate;
	private DecideCharacterSelector		decideDelegate;
	private OnHoldDelegate				holdDelegate;
	private bool						isHoldEnable = true;
	private CursorRecordData			cursorRecordData;
	private int							toCharIndex;

	public PartyPlayerWithBagTargetSelector( PrefabChildTag tag )
	{
		prefabTag = tag;
	}

	/// <summary>
	/// Hooks the panel's touches to callTarget (which passes them on through ActiveItemChar and
	/// TwiceTapChar) and keeps the delegates.
	/// </summary>
	public void InitPartySelectAreaItem( UIAreaItemPanelRadioButton areaitempanel, MonoBehaviour callTarget, SelectCharacterSelector selectDlg, DecideCharacterSelector decideDlg, OnHoldDelegate holdDlg )
	{
		partySelectArea = areaitempanel;
		selectDelegate = selectDlg;
		decideDelegate = decideDlg;
		holdDelegate = holdDlg;

		partySelectArea.activeScriptWithMethodToInvoke = callTarget;
		partySelectArea.activeMethodToInvoke = "ActiveItemChar";
		partySelectArea.twiceTapScriptWithMethodToInvoke = callTarget;
		partySelectArea.twiceTapMethodToInvoke = "TwiceTapChar";
	}

	public void SetCursorRecordData( CursorRecordData crdat )
	{
		cursorRecordData = crdat;
	}

	/// <summary>The place of the button touched now (the last one chosen when none is).</summary>
	private int GetTouchIndex()
	{
		UIRadioButton button = partySelectArea.nowTouchButton;
		if( button != null ){
			toCharIndex = button.Data;
		}
		return toCharIndex;
	}

	/// <summary>The touched place goes to the select delegate.</summary>
	public void ActiveItemChar()
	{
		int index = GetTouchIndex();
		if( selectDelegate != null ){
			selectDelegate( index );
		}
	}

	/// <summary>The twice-touched place goes to the decide delegate.</summary>
	public void TwiceTapChar()
	{
		int index = GetTouchIndex();
		if( decideDelegate != null ){
			decideDelegate( index );
		}
	}

	/// <summary>A held place goes to the hold delegate while holds are enabled.</summary>
	public void HoldChar()
	{
		int index = GetTouchIndex();
		if( isHoldEnable && holdDelegate != null ){
			holdDelegate( index );
		}
	}

	public int GetToCharIndex()
	{
		return GetTouchIndex();
	}

	/// <summary>Clears the panel's double tap, and its touched button when asked.</summary>
	public void ResetPartySelectArea( bool nowTouchButtonInfoClearFlag )
	{
		partySelectArea.ResetNowTouchButtonFromOutside( nowTouchButtonInfoClearFlag );
	}

	/// <summary>Marks the button of a place as selected.</summary>
	public void SetPartySelectAreaIndex( int index )
	{
		toCharIndex = index;
		partySelectArea.SetSelectButton( index );
	}

	/// <summary>Makes the button of a place the one touched now.</summary>
	public void SetPartySelectAreaNowTouchButton( int index )
	{
		toCharIndex = index;
		partySelectArea.SetNowTouchButtonFromOutside( index );
	}

	public void EnableHoldDelegate( bool sw )
	{
		isHoldEnable = sw;
	}
}
