using UnityEngine;

/// <summary>
/// The title sequence, started by the game loop: the save files are checked, the logos play,
/// the title waits for a tap, and the top menu sends each button to its screen. It ends with a
/// return code: LOAD (a save was read into dq_main.SaveData), CREATE (a new game for the chosen
/// log) or QUIT. The windows are made as children of this object.
/// </summary>
public class iTitleUI : StateFlowBaseTemplate<iTitleUI, eTitleUIStatus>, IControlPhysicalButton, IPhysicalBackButton
{
	// Views of the windows (under NGUI/).
	const string LOGO_PREFAB		= "Title/DaltalorLogo";
	const string TOP_PREFAB			= "Title/TitleTop";
	const string ADVENTURE_PREFAB	= "Title/AdventureLog";
	const string VOLUME_PREFAB		= "Title/VolumeSettings";
	const string COMMUNICATION_PREFAB	= "Title/Communication";
	const string ALPHABET_PREFAB	= "Title/AlphabetInput";
	const string BACK_PREFAB		= "Common/Back_Btn";

	/// <summary>Common messages of the title.</summary>
	public enum eMES_NO
	{
		SAVEDATA_DELETED	= 62810,	// the save files were missing and are made again
		SAVEDATA_BROKEN		= 62811,	// adventure log <value0> is damaged
		AUTOSAVE_CONFIRM	= 62812,	// resume from the auto-save (which is then erased)?
		LICENSE				= 62813,
		DQPORTAL			= 62814,
		ATTENTION			= 62815,
	}

	public iDaltalorLogoWindow		logoWindow;
	public iTitleTopWindow			topWindow;
	public iAdventureLogWindow		adventureWindow;
	public iVolumeSettingsWindow	volumeWindow;
	public iBackBtnWindow			backBtn;
	public CommunicationWindow		communicationWindow;
	public AlphabetInputWindow		alphabetInputWindow;

	CtrlCommunication	ctrlCommunication;

	eTitleUIReturnCord	returnCord;
	eSaveCommonProcess	selectSlot;
	bool				isFinished;
	bool				isTopMenuShown;
	bool				isTapStartShown;
	eTitleUIStatus		nxtTitleStatus;
	int					brokenSlot;

	/// <summary>What the title ended with (valid once IsFinished).</summary>
	public eTitleUIReturnCord ReturnCord
	{
		get { return returnCord; }
	}

	/// <summary>The adventure log read (LOAD) or chosen for the new game (CREATE).</summary>
	public eSaveCommonProcess SelectSlot
	{
		get { return selectSlot; }
	}

	public bool IsFinished
	{
		get { return isFinished; }
	}

	// --------------------------------------------------
	// Unity関数
	void Awake()
	{
		InitInstance( this );
		logoWindow		= CreateWindow<iDaltalorLogoWindow>( "DaltalorLogo", LOGO_PREFAB );
		topWindow		= CreateWindow<iTitleTopWindow>( "TitleTop", TOP_PREFAB );
		adventureWindow	= CreateWindow<iAdventureLogWindow>( "AdventureLog", ADVENTURE_PREFAB );
		volumeWindow	= CreateWindow<iVolumeSettingsWindow>( "VolumeSettings", VOLUME_PREFAB );
		backBtn			= CreateWindow<iBackBtnWindow>( "BackBtn", BACK_PREFAB );
		communicationWindow	= CreateWindow<CommunicationWindow>( "Communication", COMMUNICATION_PREFAB );
		alphabetInputWindow	= CreateWindow<AlphabetInputWindow>( "AlphabetInput", ALPHABET_PREFAB );
	}

	void Start()
	{
		currentStatus	= eTitleUIStatus.Init;
		updateStatus	= true;
	}

	T CreateWindow<T>( string name, string prefab ) where T : GUIWindow
	{
		GameObject go = new GameObject( name );
		go.transform.parent = transform;
		T window = go.AddComponent<T>();
		window.windowPrefabFilename = prefab;
		window.UpdateRealWindowPrefabFilename();
		return window;
	}

	// --------------------------------------------------
	// ステータス制御
	protected override void UpdateStatus()
	{
		switch( currentStatus ){
		case eTitleUIStatus.Init:						TitleUIStatusInit();					break;
		case eTitleUIStatus.Load:						TitleUIStatusLoad();					break;
		case eTitleUIStatus.Create:						TitleUIStatusCreate();					break;
		case eTitleUIStatus.CheckSaveData:				TitleUIStatusCheckSaveData();			break;
		case eTitleUIStatus.InitMsgSaveData:			TitleUIStatusInitMsgSaveData();			break;
		case eTitleUIStatus.UpdateMsgSaveData:			TitleUIStatusUpdateMsg( eTitleUIStatus.TermMsgSaveData );		break;
		case eTitleUIStatus.TermMsgSaveData:			TitleUIStatusTermMsgSaveData();			break;
		case eTitleUIStatus.CheckSaveDataBroken:		TitleUIStatusCheckSaveDataBroken();		break;
		case eTitleUIStatus.InitMsgSaveDataBroken:		TitleUIStatusInitMsgSaveDataBroken();	break;
		case eTitleUIStatus.UpdateMsgSaveDataBroken:	TitleUIStatusUpdateMsg( eTitleUIStatus.TermMsgSaveDataBroken );	break;
		case eTitleUIStatus.TermMsgSaveDataBroken:		TitleUIStatusTermMsgSaveDataBroken();	break;
		case eTitleUIStatus.InitDaltalorLogo:			TitleUIStatusInitDaltalorLogo();		break;
		case eTitleUIStatus.UpdateDaltalorLogo:			TitleUIStatusUpdateDaltalorLogo();		break;
		case eTitleUIStatus.TermDaltalorLogo:			SetNextStatus( eTitleUIStatus.InitUnityLogo );	break;
		case eTitleUIStatus.InitUnityLogo:				TitleUIStatusInitUnityLogo();			break;
		case eTitleUIStatus.UpdateUnityLogo:			TitleUIStatusUpdateUnityLogo();			break;
		case eTitleUIStatus.TermUnityLogo:				TitleUIStatusTermUnityLogo();			break;
		case eTitleUIStatus.TermUnityLogo2:				TitleUIStatusTermUnityLogo2();			break;
		case eTitleUIStatus.InitMovie:					TitleUIStatusInitMovie();				break;
		case eTitleUIStatus.InitTitle:					TitleUIStatusInitTitle();				break;
		case eTitleUIStatus.WaitCacheTitle:				TitleUIStatusWaitCacheTitle();			break;
		case eTitleUIStatus.UpdateTitle:				TitleUIStatusUpdateTitle();				break;
		case eTitleUIStatus.TermTitle:					TitleUIStatusTermTitle();				break;
		case eTitleUIStatus.WaitBGMEndFade:				SetNextStatus( eTitleUIStatus.InitTopMenu );	break;
		case eTitleUIStatus.InitTopMenu:				TitleUIStatusInitTopMenu();				break;
		case eTitleUIStatus.UpdateTopMenu:				TitleUIStatusUpdateTopMenu();			break;
		case eTitleUIStatus.TermTopMenu:				TitleUIStatusTermTopMenu();				break;
		case eTitleUIStatus.AutoSavedataEraseConfirm:	TitleUIStatusAutoSavedataEraseConfirm();	break;
		case eTitleUIStatus.InitAdventureCreate:		TitleUIStatusInitAdventureCreate();		break;
		case eTitleUIStatus.InitAdventure:				TitleUIStatusInitAdventure();			break;
		case eTitleUIStatus.UpdateAdventure:			TitleUIStatusUpdateAdventure();			break;
		case eTitleUIStatus.TermAdventure:				TitleUIStatusTermAdventure();			break;
		case eTitleUIStatus.InitVolumeSettings:			TitleUIStatusInitVolumeSettings();		break;
		case eTitleUIStatus.UpdateVolumeSettings:		TitleUIStatusUpdateVolumeSettings();	break;
		case eTitleUIStatus.TermVolumeSettings:			TitleUIStatusTermVolumeSettings();		break;
		case eTitleUIStatus.InitCommunication:			TitleUIStatusInitCommunication();		break;
		case eTitleUIStatus.UpdateCommunication:		TitleUIStatusUpdateCommunication();		break;
		case eTitleUIStatus.TermCommunication:			TitleUIStatusTermCommunication();		break;
		case eTitleUIStatus.InitLicense:				TitleUIStatusInitMsgScreen( (int)eMES_NO.LICENSE, eTitleUIStatus.UpdateLicense );	break;
		case eTitleUIStatus.UpdateLicense:				TitleUIStatusUpdateMsg( eTitleUIStatus.TermLicense );	break;
		case eTitleUIStatus.TermLicense:				SetNextStatus( eTitleUIStatus.InitTopMenu );	break;
		case eTitleUIStatus.InitDQPortal:				TitleUIStatusInitMsgScreen( (int)eMES_NO.DQPORTAL, eTitleUIStatus.UpdateDQPortal );	break;
		case eTitleUIStatus.UpdateDQPortal:				TitleUIStatusUpdateMsg( eTitleUIStatus.TermDQPortal );	break;
		case eTitleUIStatus.TermDQPortal:				SetNextStatus( eTitleUIStatus.InitTopMenu );	break;
		case eTitleUIStatus.InitAttention:				TitleUIStatusInitMsgScreen( (int)eMES_NO.ATTENTION, eTitleUIStatus.UpdateAttention );	break;
		case eTitleUIStatus.UpdateAttention:			TitleUIStatusUpdateMsg( eTitleUIStatus.TermAttention );	break;
		case eTitleUIStatus.TermAttention:				SetNextStatus( eTitleUIStatus.InitTopMenu );	break;
		case eTitleUIStatus.InitFin:					TitleUIStatusInitFin();					break;
		case eTitleUIStatus.UpdateFin:					TitleUIStatusUpdateFin();				break;
		case eTitleUIStatus.TermFin:					SetNextStatus( eTitleUIStatus.Close );	break;
		case eTitleUIStatus.Close:						TitleUIStatusClose();					break;
		case eTitleUIStatus.Destroy:					TitleUIStatusDestroy();					break;
		case eTitleUIStatus.Term:						TitleUIStatusTerm();					break;
		}

		ChangeNextStatus();
	}

	// 初期処理
	void TitleUIStatusInit()
	{
		UICamera.PushInterface( this );
		// A game left for the title (suspend, the menu's title) ends on a black screen.
		mloop.GetMainScene().FadeIn( 15 );
		SetNextStatus( eTitleUIStatus.Load );
	}

	void TitleUIStatusLoad()
	{
		logoWindow.Load();
		topWindow.Load();
		topWindow.LoadLocalizeData();
		backBtn.Load();
		SetNextStatus( eTitleUIStatus.Create );
	}

	void TitleUIStatusCreate()
	{
		// The top window's Init needs the language's atlas, so it waits for it too.
		if( !logoWindow.IsLoaded ) return;
		if( !topWindow.IsLoaded ) return;
		if( !topWindow.IsLoadedLocalizeData() ) return;
		if( !backBtn.IsLoaded ) return;

		logoWindow.CreateStart();
		topWindow.CreateStart();
		backBtn.CreateStart();
		logoWindow.Init();
		topWindow.Init();

		SetNextStatus( eTitleUIStatus.CheckSaveData );
	}

	// セーブデータの確認
	void TitleUIStatusCheckSaveData()
	{
		if( SaveDataAccessor.is_created() ){
			SetNextStatus( eTitleUIStatus.CheckSaveDataBroken );
		}
		else{
			SetNextStatus( eTitleUIStatus.InitMsgSaveData );
		}
	}

	void TitleUIStatusInitMsgSaveData()
	{
		MessageWindowUtility.Open( (int)eMES_NO.SAVEDATA_DELETED, MessageWindow.Style.MessageClick, MessageWindow.Position.Upper, false );
		SetNextStatus( eTitleUIStatus.UpdateMsgSaveData );
	}

	/// <summary>Waits until the message shown has been tapped away.</summary>
	void TitleUIStatusUpdateMsg( eTitleUIStatus next )
	{
		if( MessageWindowUtility.IsWindowClosed() ){
			SetNextStatus( next );
		}
	}

	void TitleUIStatusTermMsgSaveData()
	{
		if( !SaveDataAccessor.create() ){
			Debug.LogError( "[title] the save files could not be made" );
		}
		SetNextStatus( eTitleUIStatus.CheckSaveDataBroken );
	}

	/// <summary>
	/// A log whose file cannot be read (an empty log reads fine) is told to the player, one log at
	/// a time.
	/// </summary>
	void TitleUIStatusCheckSaveDataBroken()
	{
		for( int slot = brokenSlot; slot < (int)eSaveCommonProcess.SlotNum; slot++ ){
			CDqSaveData data = new CDqSaveData();
			if( !StorageAccessor.load( (eSaveCommonProcess)slot, data ) ){
				brokenSlot = slot + 1;
				SetNextStatus( eTitleUIStatus.InitMsgSaveDataBroken );
				return;
			}
		}
		SetNextStatus( eTitleUIStatus.InitDaltalorLogo );
	}

	void TitleUIStatusInitMsgSaveDataBroken()
	{
		MessageWindowUtility.SetTagValue( 0, brokenSlot );
		MessageWindowUtility.Open( (int)eMES_NO.SAVEDATA_BROKEN, MessageWindow.Style.MessageClick, MessageWindow.Position.Upper, false );
		SetNextStatus( eTitleUIStatus.UpdateMsgSaveDataBroken );
	}

	void TitleUIStatusTermMsgSaveDataBroken()
	{
		// The check goes on after the log just told.
		SetNextStatus( eTitleUIStatus.CheckSaveDataBroken );
	}

	// 起動ロゴ
	void TitleUIStatusInitDaltalorLogo()
	{
		logoWindow.Open();
		SetNextStatus( eTitleUIStatus.UpdateDaltalorLogo );
	}

	void TitleUIStatusUpdateDaltalorLogo()
	{
		if( logoWindow.PressBtn == iDaltalorLogoWindow.ePressBtn.PressSkipBtn ){
			logoWindow.PressBtnClear();
			logoWindow.LogoSkip();
		}
		if( logoWindow.IsTweenEnd() ){
			SetNextStatus( eTitleUIStatus.TermDaltalorLogo );
		}
	}

	void TitleUIStatusInitUnityLogo()
	{
		logoWindow.TweenPlayUnityLogo();
		SetNextStatus( eTitleUIStatus.UpdateUnityLogo );
	}

	void TitleUIStatusUpdateUnityLogo()
	{
		if( logoWindow.PressBtn == iDaltalorLogoWindow.ePressBtn.PressSkipBtn ){
			logoWindow.PressBtnClear();
			logoWindow.UnityLogoSkip();
		}
		if( logoWindow.IsTweenEnd() ){
			SetNextStatus( eTitleUIStatus.TermUnityLogo );
		}
	}

	void TitleUIStatusTermUnityLogo()
	{
		logoWindow.Close();
		SetNextStatus( eTitleUIStatus.TermUnityLogo2 );
	}

	void TitleUIStatusTermUnityLogo2()
	{
		logoWindow.Destroy();
		SetNextStatus( eTitleUIStatus.InitMovie );
	}

	/// <summary>
	/// The opening movie needs the device's video player, which this build has not, so the title
	/// follows the logos at once.
	/// </summary>
	void TitleUIStatusInitMovie()
	{
		UIDebug.Log( "[title] no movie player: the title follows the logos" );
		SetNextStatus( eTitleUIStatus.InitTitle );
	}

	// タイトル
	void TitleUIStatusInitTitle()
	{
		topWindow.Open();
		SetNextStatus( eTitleUIStatus.WaitCacheTitle );
	}

	/// <summary>Waits for the white fade-in, after which the background moves.</summary>
	void TitleUIStatusWaitCacheTitle()
	{
		if( topWindow.IsTweenWhiteFadeEnd ){
			SetNextStatus( eTitleUIStatus.UpdateTitle );
		}
	}

	/// <summary>Tap to Start appears once the white has faded out, and a tap leaves the title.</summary>
	void TitleUIStatusUpdateTitle()
	{
		if( !topWindow.IsTweenWhiteFadeOutEnd ){
			return;
		}
		if( topWindow.PressBtn == eTitlePressBtn.TaptoStart ){
			topWindow.PressBtnClear();
			SetNextStatus( eTitleUIStatus.TermTitle );
		}
		else if( !isTapStartShown ){
			topWindow.SetDisplayTapStart( true );
			topWindow.SetEnableTapStart( true );
			isTapStartShown = true;
		}
	}

	void TitleUIStatusTermTitle()
	{
		topWindow.SetDisplayTapStart( false );
		SetNextStatus( eTitleUIStatus.WaitBGMEndFade );
	}

	// トップメニュー
	void TitleUIStatusInitTopMenu()
	{
		if( !isTopMenuShown ){
			topWindow.TweenPlayTapStart( true );
			topWindow.TweenPlayTitleMenu( true );
			isTopMenuShown = true;
		}
		else{
			topWindow.TweenPlayMenu( true );
		}
		topWindow.PressBtnClear();

		// Resume and the auto-save are offered only when there is such a save.
		topWindow.SetTopButtonEnable( (int)iTitleTopWindow.eChildListIndex.Invoke_btn_02_1, HasSaveData( eSaveCommonProcess.SuspendSlot ) );
		topWindow.SetTopButtonEnable( (int)iTitleTopWindow.eChildListIndex.Invoke_btn_02_2, true );
		topWindow.SetTopButtonEnable( (int)iTitleTopWindow.eChildListIndex.Invoke_btn_02_3, HasSaveData( eSaveCommonProcess.AutoSlot ) );
		for( int id = (int)iTitleTopWindow.eChildListIndex.Invoke_btn_02_4; id <= (int)iTitleTopWindow.eChildListIndex.Invoke_btn_02_8; id++ ){
			topWindow.SetTopButtonEnable( id, true );
		}

		SetNextStatus( eTitleUIStatus.UpdateTopMenu );
	}

	void TitleUIStatusUpdateTopMenu()
	{
		switch( topWindow.PressBtn ){
		case eTitlePressBtn.BeginInterrupt:
			// Resuming reads the suspended game.
			if( LoadSaveData( eSaveCommonProcess.SuspendSlot ) ){
				returnCord = eTitleUIReturnCord.LOAD;
				ToTermTopMenu( eTitleUIStatus.InitFin );
			}
			break;
		case eTitlePressBtn.AdventureContinue:	ToTermTopMenu( eTitleUIStatus.InitAdventureCreate );		break;
		case eTitlePressBtn.BeginAutoSavedata:	ToTermTopMenu( eTitleUIStatus.AutoSavedataEraseConfirm );	break;
		case eTitlePressBtn.VolumeSettings:		ToTermTopMenu( eTitleUIStatus.InitVolumeSettings );			break;
		case eTitlePressBtn.Communication:		ToTermTopMenu( eTitleUIStatus.InitCommunication );			break;
		case eTitlePressBtn.Lincense:			ToTermTopMenu( eTitleUIStatus.InitLicense );				break;
		case eTitlePressBtn.DQPortal:			ToTermTopMenu( eTitleUIStatus.InitDQPortal );				break;
		case eTitlePressBtn.Attention:			ToTermTopMenu( eTitleUIStatus.InitAttention );				break;
		}
		topWindow.PressBtnClear();
	}

	void ToTermTopMenu( eTitleUIStatus next )
	{
		nxtTitleStatus = next;
		SetNextStatus( eTitleUIStatus.TermTopMenu );
	}

	void TitleUIStatusTermTopMenu()
	{
		// The menu takes no touch while the screen it led to is up.
		for( int id = (int)iTitleTopWindow.eChildListIndex.Invoke_btn_02_1; id <= (int)iTitleTopWindow.eChildListIndex.Invoke_btn_02_8; id++ ){
			topWindow.SetTopButtonEnable( id, false );
		}
		topWindow.TweenPlayMenu( false );
		SetNextStatus( nxtTitleStatus );
	}

	/// <summary>Resuming from the auto-save reads it, then erases it, after a yes.</summary>
	void TitleUIStatusAutoSavedataEraseConfirm()
	{
		if( !MessageWindowUtility.MessageBox( (int)eMES_NO.AUTOSAVE_CONFIRM, false, MessageWindow.Style.MessageWithSelect2, MessageWindow.Style.None, MessageWindow.Position.Upper, false ) ){
			return;
		}
		if( MessageWindowUtility.GetMessageBoxResult() == MessageWindowUtility.InputResult.Yes && LoadSaveData( eSaveCommonProcess.AutoSlot ) ){
			SaveDataAccessor.ForNormal.delete( eSaveCommonProcess.AutoSlot );
			returnCord = eTitleUIReturnCord.LOAD;
			SetNextStatus( eTitleUIStatus.InitFin );
		}
		else{
			SetNextStatus( eTitleUIStatus.InitTopMenu );
		}
	}

	// 冒険の書
	void TitleUIStatusInitAdventureCreate()
	{
		adventureWindow.Load();
		if( !adventureWindow.IsLoaded ) return;
		adventureWindow.CreateStart();
		SetNextStatus( eTitleUIStatus.InitAdventure );
	}

	void TitleUIStatusInitAdventure()
	{
		adventureWindow.SetSaveData();
		adventureWindow.Open( 0 );
		backBtn.Open( 0 );
		SetNextStatus( eTitleUIStatus.UpdateAdventure );
	}

	/// <summary>A log with a save is read; an empty log starts a new game; Back returns.</summary>
	void TitleUIStatusUpdateAdventure()
	{
		if( backBtn.PressBtn == nameShop.ePressCmnBtn.Back ){
			nxtTitleStatus = eTitleUIStatus.InitTopMenu;
			SetNextStatus( eTitleUIStatus.TermAdventure );
			return;
		}
		int slot = adventureWindow.PressSlot;
		if( slot < 0 ){
			return;
		}
		adventureWindow.PressBtnClear();
		selectSlot = (eSaveCommonProcess)slot;
		switch( adventureWindow.GetSlotState( slot ) ){
		case iAdventureLogWindow.eSlotState.Data:
			if( LoadSaveData( selectSlot ) ){
				returnCord = eTitleUIReturnCord.LOAD;
				nxtTitleStatus = eTitleUIStatus.InitFin;
				SetNextStatus( eTitleUIStatus.TermAdventure );
			}
			break;
		case iAdventureLogWindow.eSlotState.Empty:
			dq_main.SaveData.Initialize();
			returnCord = eTitleUIReturnCord.CREATE;
			nxtTitleStatus = eTitleUIStatus.InitFin;
			SetNextStatus( eTitleUIStatus.TermAdventure );
			break;
		}
	}

	void TitleUIStatusTermAdventure()
	{
		// The logs are read again next time, so the window is made anew.
		adventureWindow.Close( 0 );
		adventureWindow.Destroy();
		backBtn.Close( 0 );
		SetNextStatus( nxtTitleStatus );
	}

	// 音量設定
	void TitleUIStatusInitVolumeSettings()
	{
		volumeWindow.Load();
		if( !volumeWindow.IsLoaded ) return;
		volumeWindow.CreateStart();
		volumeWindow.Open( 0 );
		backBtn.Open( 0 );
		SetNextStatus( eTitleUIStatus.UpdateVolumeSettings );
	}

	void TitleUIStatusUpdateVolumeSettings()
	{
		if( backBtn.PressBtn == nameShop.ePressCmnBtn.Back ){
			SetNextStatus( eTitleUIStatus.TermVolumeSettings );
		}
	}

	/// <summary>The volumes set are kept in the system save.</summary>
	void TitleUIStatusTermVolumeSettings()
	{
		if( !dq_main.SystemSaveData.Save() ){
			Debug.LogError( "[title] the system save could not be written" );
		}
		volumeWindow.Close( 0 );
		volumeWindow.Destroy();
		backBtn.Close( 0 );
		SetNextStatus( eTitleUIStatus.InitTopMenu );
	}

	// 通信
	void TitleUIStatusInitCommunication()
	{
		communicationWindow.Load();
		if( !communicationWindow.IsLoaded ) return;
		communicationWindow.CreateStart();
		ctrlCommunication = new CtrlCommunication( communicationWindow, backBtn );
		ctrlCommunication.SetAlphabetInputWindow( alphabetInputWindow );
		ctrlCommunication.Init();
		SetNextStatus( eTitleUIStatus.UpdateCommunication );
	}

	/// <summary>The communication screen runs until it names the status the title goes on with.</summary>
	void TitleUIStatusUpdateCommunication()
	{
		eTitleUIStatus next = ctrlCommunication.Update();
		if( next != eTitleUIStatus.None ){
			ctrlCommunication.Term();
			nxtTitleStatus = next;
			SetNextStatus( eTitleUIStatus.TermCommunication );
		}
	}

	/// <summary>Once its windows have slid out, the screen is made anew next time.</summary>
	void TitleUIStatusTermCommunication()
	{
		if( !communicationWindow.IsClosedWindowAll() ) return;
		if( backBtn.IsMove ) return;
		communicationWindow.Dispose();
		alphabetInputWindow.Dispose();
		ctrlCommunication = null;
		SetNextStatus( nxtTitleStatus );
	}

	/// <summary>Licence, portal and notes: their text, until it is tapped away.</summary>
	void TitleUIStatusInitMsgScreen( int msgId, eTitleUIStatus next )
	{
		MessageWindowUtility.Open( msgId, MessageWindow.Style.MessageClick, MessageWindow.Position.Upper, false );
		SetNextStatus( next );
	}

	// 終了
	void TitleUIStatusInitFin()
	{
		topWindow.TweenPlayTitle( false );
		topWindow.Close();
		SetNextStatus( eTitleUIStatus.UpdateFin );
	}

	void TitleUIStatusUpdateFin()
	{
		if( topWindow.IsMove ) return;
		if( backBtn.IsMove ) return;
		if( adventureWindow.IsMove ) return;
		if( volumeWindow.IsMove ) return;
		SetNextStatus( eTitleUIStatus.TermFin );
	}

	void TitleUIStatusClose()
	{
		MessageWindowUtility.Close( true );
		SetNextStatus( eTitleUIStatus.Destroy );
	}

	void TitleUIStatusDestroy()
	{
		topWindow.Destroy();
		adventureWindow.Destroy();
		volumeWindow.Destroy();
		backBtn.Destroy();
		SetNextStatus( eTitleUIStatus.Term );
	}

	void TitleUIStatusTerm()
	{
		UICamera.PopInterface( this );
		UIDebug.Log( "[title] end: " + returnCord + ( returnCord == eTitleUIReturnCord.QUIT ? "" : " " + selectSlot ) );
		isFinished = true;
		updateStatus = false;
		NGUITools.Destroy( this.gameObject );
	}

	// --------------------------------------------------
	// セーブデータ
	static bool HasSaveData( eSaveCommonProcess slot )
	{
		CDqSaveData data = new CDqSaveData();
		CDqSaveData backup = null;
		return data.Load( slot, ref backup ) && !data.Empty;
	}

	/// <summary>Reads the save into the game's save data; false (and a log) when it cannot.</summary>
	bool LoadSaveData( eSaveCommonProcess slot )
	{
		CDqSaveData backup = null;
		selectSlot = slot;
		if( dq_main.SaveData.Load( slot, ref backup ) && !dq_main.SaveData.Empty ){
			return true;
		}
		Debug.LogError( "[title] the save of " + slot + " could not be read" );
		return false;
	}

	// --------------------------------------------------
	// 物理ボタン
	/// <summary>The back key leaves the game from the top menu.</summary>
	public void OnClickPhysicalBackButton()
	{
		if( currentStatus == eTitleUIStatus.UpdateTopMenu ){
			returnCord = eTitleUIReturnCord.QUIT;
			ToTermTopMenu( eTitleUIStatus.InitFin );
		}
	}

	public bool CanOpenQuitDialog()
	{
		// The title takes the back key itself.
		return false;
	}
}
