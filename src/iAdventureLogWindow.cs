using UnityEngine;

/// <summary>
/// The adventure logs of the title (view Title/AdventureLog): one row per save slot with the
/// hero's name, level and play time, or the log's state (empty, damaged). The row tapped is kept
/// in PressSlot for the title flow.
/// </summary>
public class iAdventureLogWindow : ShopDelayWindow
{
	public enum eSlotState
	{
		Empty,
		Data,
		Broken,
	}

	enum eRowText
	{
		Title = 0,
		Info,
	}

	const int MSG_ROW_INFO		= 62821;	// <string0>  Lv <value0>  <string1>
	const int MSG_ROW_EMPTY		= 65050;
	const int MSG_ROW_BROKEN	= 65051;

	eSlotState[]	slotState = new eSlotState[(int)eSaveCommonProcess.SlotNum];
	int				pressSlot = -1;

	public int PressSlot
	{
		get { return pressSlot; }
	}

	public void PressBtnClear()
	{
		pressSlot = -1;
	}

	public eSlotState GetSlotState( int slot )
	{
		return slotState[slot];
	}

	public override bool Open( int move_no = 0 )
	{
		pressSlot = -1;
		return base.Open( move_no );
	}

	/// <summary>Reads each save slot and shows what it holds in its row.</summary>
	public void SetSaveData()
	{
		for( int slot = 0; slot < slotState.Length; slot++ )
		{
			CDqSaveData data = new CDqSaveData();
			PrefabChildTag row = GetPrefabChild( slot );
			UILabel info = row.textList[(int)eRowText.Info];
			SetTagValue( row.textList[(int)eRowText.Title], 0, slot + 1, true );

			// The accessor's load fails on an empty log too, so the file is read as it is.
			if( !StorageAccessor.load( (eSaveCommonProcess)slot, data ) )
			{
				slotState[slot] = eSlotState.Broken;
				SetLabelText( info, MSG_ROW_BROKEN );
			}
			else if( data.Empty )
			{
				slotState[slot] = eSlotState.Empty;
				SetLabelText( info, MSG_ROW_EMPTY );
			}
			else
			{
				slotState[slot] = eSlotState.Data;
				CUserData user = data.UserData;
				ulong sec = data.PlayTimeSec;
				SetTagString( info, 0, user.PlayerName, false );
				SetTagValue( info, 0, user.GetLevel( user.GetPartyOrder( 0 ) ), false );
				SetTagString( info, 1, string.Format( "{0}:{1:D2}", sec / 3600, ( sec / 60 ) % 60 ), false );
				SetLabelText( info, MSG_ROW_INFO );
			}
		}
	}

	void PressSlot1Btn()
	{
		pressSlot = 0;
	}

	void PressSlot2Btn()
	{
		pressSlot = 1;
	}

	void PressSlot3Btn()
	{
		pressSlot = 2;
	}
}
