using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The windows of the communication screen (view Title/Communication), driven by CtrlCommunication:
/// - the common window: a message with, by its type, the top buttons, Yes/No, OK or nothing (a
///   wait). Its top buttons are either the campaign menu (enter a code, get a code, cloud, game
///   information) or the cloud menu (save to, load from the cloud); the small size leaves out the
///   online row (enter, get);
/// - the code display window: the codes campaigns handed out, a row each;
/// - the select data window: the items of a reward and the adventure log (save slot 1 to 3) that
///   is to get them, chosen with the arrows among the logs that exist.
/// A button press is kept in PressBtn until ClearPressBtn. Each window shows from its Move(true)
/// until its Move(false) has slid it out.
/// </summary>
public class CommunicationWindow : GUIDelayWindow
{
	const string PREFAB = "Title/Communication";
	/// <summary>Save slots an adventure log can be chosen from (Slot01 to Slot03).</summary>
	const int SAVE_SLOT_NUM = 3;
	const float CODE_ROW_STEP = 110f;
	const float ITEM_ROW_STEP = 40f;
	const int ITEM_ROW_MSG = 65331;
	const int SAVE_SLOT_MSG = 62820;

	public enum eCommonWindowType
	{
		Load,		// a message while waiting
		Top,		// the top buttons
		YesNo,
		OK,
	}

	public enum ePressBtn
	{
		None = 0,
		CommonTopInput,
		CommonTopGet,
		CommonTopCloud,
		CommonTopGameInfo,
		SelectDecide,
		CommonYes,
		CommonNo,
		CommonCloudSave,
		CommonCloudLoad,
		CommonOK,
	}

	public struct DispCodeInfo
	{
		public string	campaignTitle;
		public string	campaignInfo;
		public string	campaignCode;
	}

	public struct ItemInfo
	{
		public int	id;
		public int	num;
	}

	enum eChild
	{
		Common = 0,
		CodeDisplay,
		SelectData,
	}

	enum eCommonObject
	{
		Top = 0,
		TopOnline,
		TopMenu,
		TopCloud,
		YesNo,
		OK,
		Loading,
	}

	enum eCommonInvoke
	{
		TopInput = 0,
		TopGet,
		TopCloud,
		TopGameInfo,
		CloudSave,
		CloudLoad,
	}

	enum eListObject
	{
		Rows = 0,
		RowTemplate,
	}

	enum eCodeRowText
	{
		Title = 0,
		Info,
		Code,
	}

	enum eSelectText
	{
		Slot = 0,
		SubMessage,
	}

	enum eSelectInvoke
	{
		Left = 0,
		Right,
		Decide,
	}

	ePressBtn			pressBtn;
	bool				isCloudMenu;
	bool				isSmall;
	List<DispCodeInfo>	dispCodes = new List<DispCodeInfo>();
	List<ItemInfo>		getItems = new List<ItemInfo>();
	int					currentSaveSlot;

	public ePressBtn PressBtn
	{
		get { return pressBtn; }
	}

	protected override void Awake()
	{
		if( string.IsNullOrEmpty( windowPrefabFilename ) ) {
			windowPrefabFilename = PREFAB;
		}
		base.Awake();
	}

	/// <summary>Every window out of sight, no press, no codes or items, the first log.</summary>
	public override void Init()
	{
		base.Init();
		for( eChild i = eChild.Common ; i <= eChild.SelectData ; i++ ) {
			GetChild( i ).gameObject.SetActive( false );
		}
		pressBtn = ePressBtn.None;
		isCloudMenu = false;
		isSmall = false;
		dispCodes.Clear();
		getItems.Clear();
		ResetSelectSaveDataIndex();
	}

	public void ClearPressBtn()
	{
		pressBtn = ePressBtn.None;
	}

	//-------------------------------------------------------------- moving
	PrefabChildTag GetChild( eChild child )
	{
		return windowPrefabTag.prefabChildList[(int)child];
	}

	/// <summary>Shows a window and slides it in, or slides it out and then hides it.</summary>
	void Move( eChild child, bool sw )
	{
		PrefabChildTag tag = GetChild( child );
		if( !sw && !tag.gameObject.activeSelf ) {
			return;
		}
		if( sw ) {
			tag.gameObject.SetActive( true );
		}
		SetPrefabChildTagTweenWhinished( tag, 0, gameObject, "MoveFinished" );
		tag.tweenList[0].Play( sw );
	}

	void MoveFinished( UITweener tween )
	{
		if( tween.direction == AnimationOrTween.Direction.Reverse ) {
			for( eChild i = eChild.Common ; i <= eChild.SelectData ; i++ ) {
				if( GetChild( i ).tweenList[0] == tween ) {
					GetChild( i ).gameObject.SetActive( false );
				}
			}
		}
	}

	public void MoveOutWindowAll()
	{
		for( eChild i = eChild.Common ; i <= eChild.SelectData ; i++ ) {
			Move( i, false );
		}
	}

	/// <summary>True when every window has slid out.</summary>
	public bool IsClosedWindowAll()
	{
		for( eChild i = eChild.Common ; i <= eChild.SelectData ; i++ ) {
			if( GetChild( i ).gameObject.activeSelf ) {
				return false;
			}
		}
		return true;
	}

	public void MoveCommonWindow( bool sw )
	{
		Move( eChild.Common, sw );
	}

	public void MoveCodeDisplayWindow( bool sw )
	{
		Move( eChild.CodeDisplay, sw );
	}

	public void MoveSelectDataWindow( bool sw )
	{
		Move( eChild.SelectData, sw );
	}

	//-------------------------------------------------------------- common window
	/// <summary>The common window's tag: textList[0] is its message.</summary>
	public PrefabChildTag GetTagCommonWindow()
	{
		return GetChild( eChild.Common );
	}

	GameObject GetCommonObject( eCommonObject obj )
	{
		return GetTagCommonWindow().otherGameObjectList[(int)obj];
	}

	GameObject GetCommonButton( eCommonInvoke btn )
	{
		return GetTagCommonWindow().setInvokeList[(int)btn].gameObject;
	}

	public void SetTypeCommonWindow( eCommonWindowType type )
	{
		GetCommonObject( eCommonObject.Top ).SetActive( type == eCommonWindowType.Top );
		GetCommonObject( eCommonObject.YesNo ).SetActive( type == eCommonWindowType.YesNo );
		GetCommonObject( eCommonObject.OK ).SetActive( type == eCommonWindowType.OK );
		GetCommonObject( eCommonObject.Loading ).SetActive( type == eCommonWindowType.Load );
		SetTopRows();
	}

	/// <summary>The top buttons become the cloud menu: save and load, each usable or not.</summary>
	public void SetCloudMenuCommonWindow( bool enableSave, bool enableLoad )
	{
		isCloudMenu = true;
		EnableObject( GetCommonButton( eCommonInvoke.CloudSave ), enableSave );
		EnableObject( GetCommonButton( eCommonInvoke.CloudLoad ), enableLoad );
		SetTopRows();
	}

	/// <summary>The top buttons become the campaign menu; the online ones (enter, get) usable or not.</summary>
	public void SetTopButtonCommonWindow( bool enableOnline )
	{
		isCloudMenu = false;
		EnableObject( GetCommonButton( eCommonInvoke.TopInput ), enableOnline );
		EnableObject( GetCommonButton( eCommonInvoke.TopGet ), enableOnline );
		SetTopRows();
	}

	/// <summary>The small common window leaves out the online row of the top buttons.</summary>
	public void SetScaleCommonWindow( bool small )
	{
		isSmall = small;
		SetTopRows();
	}

	void SetTopRows()
	{
		GetCommonObject( eCommonObject.TopOnline ).SetActive( !isCloudMenu && !isSmall );
		GetCommonObject( eCommonObject.TopMenu ).SetActive( !isCloudMenu );
		GetCommonObject( eCommonObject.TopCloud ).SetActive( isCloudMenu );
	}

	//-------------------------------------------------------------- code display window
	public void ClearDispCode()
	{
		dispCodes.Clear();
	}

	public void AddDispCode( DispCodeInfo info )
	{
		dispCodes.Add( info );
	}

	public int GetNumDispCode()
	{
		return dispCodes.Count;
	}

	/// <summary>Makes a row for each code: its campaign's title and message, and the code.</summary>
	public void SetContentsCodeDisplayWindow()
	{
		PrefabChildTag tag = GetChild( eChild.CodeDisplay );
		List<GameObject> rows = MakeRows( tag, dispCodes.Count, CODE_ROW_STEP );
		for( int i = 0 ; i < dispCodes.Count ; i++ ) {
			PrefabChildTag row = rows[i].GetComponent<PrefabChildTag>();
			SetLabelText( row.textList[(int)eCodeRowText.Title], dispCodes[i].campaignTitle );
			SetLabelText( row.textList[(int)eCodeRowText.Info], dispCodes[i].campaignInfo );
			SetLabelText( row.textList[(int)eCodeRowText.Code], dispCodes[i].campaignCode );
		}
	}

	/// <summary>Replaces a window's rows with count copies of its row template, one below the other.</summary>
	List<GameObject> MakeRows( PrefabChildTag tag, int count, float step )
	{
		Transform parent = tag.otherGameObjectList[(int)eListObject.Rows].transform;
		GameObject template = tag.otherGameObjectList[(int)eListObject.RowTemplate];
		foreach( Transform old in parent ) {
			Destroy( old.gameObject );
		}
		List<GameObject> rows = new List<GameObject>();
		for( int i = 0 ; i < count ; i++ ) {
			GameObject row = (GameObject)Instantiate( template );
			row.name = template.name + i;
			row.transform.parent = parent;
			row.transform.localPosition = new Vector3( 0f, -step * i, 0f );
			row.transform.localScale = Vector3.one;
			row.SetActive( true );
			rows.Add( row );
		}
		return rows;
	}

	//-------------------------------------------------------------- select data window
	public void ClearGetItem()
	{
		getItems.Clear();
	}

	public void AddGetItem( ItemInfo info )
	{
		getItems.Add( info );
	}

	static bool IsEnableSaveSlot( int slot )
	{
		return SaveDataAccessor.ForNormal.exist( (eSaveCommonProcess)slot );
	}

	/// <summary>How many adventure logs (save slots 1 to 3) exist to receive items.</summary>
	public int GetNumEnableSabeSlot()
	{
		int num = 0;
		for( int i = 0 ; i < SAVE_SLOT_NUM ; i++ ) {
			if( IsEnableSaveSlot( i ) ) {
				num++;
			}
		}
		return num;
	}

	/// <summary>The first adventure log that exists becomes the chosen one.</summary>
	public void ResetSelectSaveDataIndex()
	{
		currentSaveSlot = 0;
		for( int i = 0 ; i < SAVE_SLOT_NUM ; i++ ) {
			if( IsEnableSaveSlot( i ) ) {
				currentSaveSlot = i;
				return;
			}
		}
	}

	/// <summary>The chosen save slot (0 is Slot01).</summary>
	public int GetCurrentSaveSlot()
	{
		return currentSaveSlot;
	}

	/// <summary>Shows the reward's items (name and count, a row each) and the chosen log.</summary>
	public void SetItemListSelectDataWindow()
	{
		PrefabChildTag tag = GetChild( eChild.SelectData );
		List<GameObject> rows = MakeRows( tag, getItems.Count, ITEM_ROW_STEP );
		for( int i = 0 ; i < getItems.Count ; i++ ) {
			UILabel label = rows[i].GetComponent<UILabel>();
			SetTagItem( label, 0, itemdata.GetItemNameSystemNo( getItems[i].id ), false );
			SetTagValue( label, 0, getItems[i].num, false );
			SetLabelText( label, ITEM_ROW_MSG );
		}
		DispSaveSlot();
	}

	void DispSaveSlot()
	{
		UILabel label = GetChild( eChild.SelectData ).textList[(int)eSelectText.Slot];
		SetTagValue( label, 0, currentSaveSlot + 1, false );
		SetLabelText( label, SAVE_SLOT_MSG );
	}

	public void SetEnabledSelectArrowButton( bool enable )
	{
		PrefabChildTag tag = GetChild( eChild.SelectData );
		tag.setInvokeList[(int)eSelectInvoke.Left].gameObject.SetActive( enable );
		tag.setInvokeList[(int)eSelectInvoke.Right].gameObject.SetActive( enable );
	}

	public void SetEnabledSelectDataDecideButton( bool enable )
	{
		EnableObject( GetChild( eChild.SelectData ).setInvokeList[(int)eSelectInvoke.Decide].gameObject, enable );
	}

	/// <summary>The note that the chosen log has received the items already.</summary>
	public void SetEnabledSelectSubMessage( bool enable )
	{
		GetChild( eChild.SelectData ).textList[(int)eSelectText.SubMessage].gameObject.SetActive( enable );
	}

	/// <summary>The arrows choose the previous or next log that exists.</summary>
	void ChangeSaveSlot( int add )
	{
		for( int i = 1 ; i <= SAVE_SLOT_NUM ; i++ ) {
			int slot = ( currentSaveSlot + add * i + SAVE_SLOT_NUM ) % SAVE_SLOT_NUM;
			if( IsEnableSaveSlot( slot ) ) {
				currentSaveSlot = slot;
				break;
			}
		}
		DispSaveSlot();
	}

	//-------------------------------------------------------------- buttons (UIButtonInvoke)
	void PressTopInputBtn()		{ pressBtn = ePressBtn.CommonTopInput; }
	void PressTopGetBtn()		{ pressBtn = ePressBtn.CommonTopGet; }
	void PressTopCloudBtn()		{ pressBtn = ePressBtn.CommonTopCloud; }
	void PressTopGameInfoBtn()	{ pressBtn = ePressBtn.CommonTopGameInfo; }
	void PressCloudSaveBtn()	{ pressBtn = ePressBtn.CommonCloudSave; }
	void PressCloudLoadBtn()	{ pressBtn = ePressBtn.CommonCloudLoad; }
	void PressYesBtn()			{ pressBtn = ePressBtn.CommonYes; }
	void PressNoBtn()			{ pressBtn = ePressBtn.CommonNo; }
	void PressOKBtn()			{ pressBtn = ePressBtn.CommonOK; }
	void PressSelectDecideBtn()	{ pressBtn = ePressBtn.SelectDecide; }
	void PressLeftBtn()			{ ChangeSaveSlot( -1 ); }
	void PressRightBtn()		{ ChangeSaveSlot( 1 ); }
}
