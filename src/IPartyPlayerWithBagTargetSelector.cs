using UnityEngine;

/// <summary>
/// A window that picks a party member or the bag (places 0 to 3, and 4 for the bag) through a
/// PartyPlayerWithBagTargetSelector it makes and keeps.
/// </summary>
public interface IPartyPlayerWithBagTargetSelector
{
	PartyPlayerWithBagTargetSelector partyPlayerWithBagTargetSelector { get; set; }

	void CreatePartyPlayerWithBagTargetSelector();
	void DestroyPartyPlayerWithBagTargetSelector();
	void InitPartySelectAreaItem( UIAreaItemPanelRadioButton areaitempanel, MonoBehaviour callTarget, SelectCharacterSelector selectDlg, DecideCharacterSelector decideDlg, OnHoldDelegate holdDlg, CursorRecordData crdat );
	void ActiveItemChar();
	void TwiceTapChar();
	int GetToCharIndex();
	void ResetPartySelectArea( bool nowTouchButtonInfoClearFlag = true );
	void SetPartySelectAreaIndex( int index );
	void EnablePartySelectHoldDelegate( bool sw );
}
