/*
 * Runs the church screen as a frame-by-frame state machine: each frame UpdateStatus calls the
 * handler for currentStatus, and ChangeNextStatus applies whatever step that handler chose with
 * SetNextStatus. The opening steps capture the screen as a backdrop, ask all six windows to load,
 * and wait until every one is loaded before creating them. From the top menu, a treatment is
 * handed to ChurchCtrlTreat, the prayer saves through SaveCommonProcess, and back or close leads
 * to the priest's farewell. Each Term step closes what its Init step opened and then goes to
 * nxtChurchStatus. Leaving closes every window, waits until none is sliding, destroys them, and
 * gives the field back its interface.
 */
using UnityEngine;

/// <summary>
/// The church: the priest's menu (pray, cure poison, revive, lift a curse), the treatments of
/// ChurchCtrlTreat and the prayer, which writes the adventure into a save slot chosen on the slot
/// list. The windows are the view's; this flow loads and creates them. Back and close are the
/// field's common buttons (FieldCharacterTab's backCloseBtn), so the field's tabs must be up. The
/// priest (priestType, his messages from msgPriestID) is the church's, set in its view.
/// </summary>
[ExecuteInEditMode]
public class ChurchUI : StateFlowBaseTemplate<ChurchUI, eChurchUIStatus>, IControlPhysicalButton, IPhysicalBackButton
{
	/// <summary>The priest's farewell, after his message id.</summary>
	private const int MSG_BYE = 70;

	// Inspecterから設定するメンバ変数
	public ChurchTopMenuWindow	topMenuWindow;
	public ChurchTopExpWindow	topExpWindow;
	public ChurchTreatWindow	treatWindow;
	public ChurchPrayWindow		prayWindow;
	public ChurchTitleWindow	titleWindow;
	public ChurchMoneyWindow	moneyWindow;
	public int					priestType;
	/// <summary>
	/// The priest's base message number; his farewell is this plus MSG_BYE.
	/// </summary>
	public int					msgPriestID;

	private FieldBackCloseButtonWindow	backCloseBtn;
	private ColorChanger				colorChanger = new ColorChanger();
	private ChurchCtrlTreat				ctrlTreat;
	/// <summary>
	/// Set by the menu just before InitTreat and read by ChurchUIStatusInitTreat.
	/// </summary>
	private ChurchCtrlTreat.eTreatKind	treatKind;
	/// <summary>
	/// The step a Term step moves to after closing its window; it is always set together with the
	/// SetNextStatus into that Term step.
	/// </summary>
	private eChurchUIStatus				nxtChurchStatus;
	/// <summary>
	/// True from a StartSave that returned true until UpdateSave reports the save is done; while it
	/// is set, no buttons are read.
	/// </summary>
	private bool						isSaving;

	/// <summary>The field's back or close button pressed (None while neither is).</summary>
	public nsChurch.PressCmnBtn PressCmnBtn
	{
		get{
			// backCloseBtn is only assigned in Start, so this property cannot be read before Start
			// has run.
			switch( backCloseBtn.PressBtn ){
			case nameShop.ePressCmnBtn.Close:	return nsChurch.PressCmnBtn.Close;
			case nameShop.ePressCmnBtn.Back:	return nsChurch.PressCmnBtn.Back;
			default:							return nsChurch.PressCmnBtn.None;
			}
		}
	}

	void Awake()
	{
		InitInstance( this );
	}

	void Start()
	{
		backCloseBtn = FieldCharacterTab.Get().backCloseBtn;
		// The treatment control gets this same colorChanger, so the Revert calls in this flow undo
		// whatever the treatment dimmed.
		ctrlTreat = new ChurchCtrlTreat( this, treatWindow, topExpWindow, titleWindow, moneyWindow, backCloseBtn,
			priestType, msgPriestID, colorChanger );

		currentStatus	= eChurchUIStatus.Init;
		updateStatus	= true;

		// Hides the whole field interface; ChurchUIStatusTerm restores it with the same pattern.
		FieldGUIManager.Get().HideRequest( FieldGUIManager.HideRequestPatturn.HideAll );

		// 教会会話
		TalkMsgManager.Init( TalkMsgManager.PlaceID.Church );
	}

	protected override void UpdateStatus()
	{
		switch( currentStatus ){
		case eChurchUIStatus.Init:						ChurchUIStatusInit();						break;
		case eChurchUIStatus.Load:						ChurchUIStatusLoad();						break;
		case eChurchUIStatus.Create:					ChurchUIStatusCreate();						break;
		case eChurchUIStatus.InitTopMenu:				ChurchUIStatusInitTopMenu();				break;
		case eChurchUIStatus.UpdateTopMenu:				ChurchUIStatusUpdateTopMenu();				break;
		case eChurchUIStatus.TermTopMenu:				ChurchUIStatusTermTopMenu();				break;
		case eChurchUIStatus.InitTreat:					ChurchUIStatusInitTreat();					break;
		case eChurchUIStatus.UpdateTreat:				ChurchUIStatusUpdateTreat();				break;
		case eChurchUIStatus.InitPray:					ChurchUIStatusInitPray();					break;
		case eChurchUIStatus.UpdatePray:				ChurchUIStatusUpdatePray();					break;
		case eChurchUIStatus.TermPray:					ChurchUIStatusTermPray();					break;
		case eChurchUIStatus.InitLeaveChurchMessage:	ChurchUIStatusInitLeaveChurchMessage();		break;
		case eChurchUIStatus.UpdateLeaveChurchMessage:	ChurchUIStatusUpdateLeaveChurchMessage();	break;
		case eChurchUIStatus.Close:						ChurchUIStatusClose();						break;
		case eChurchUIStatus.Destroy:					ChurchUIStatusDestroy();					break;
		case eChurchUIStatus.Term:						ChurchUIStatusTerm();						break;
		}

		// Applies the step chosen during this frame's handler, if any.
		ChangeNextStatus();
	}

	void ChurchUIStatusInit()
	{
		InitPhysicalButtonManager();
		Camera uiCamera = App.cameraManager.GetActiveUnityCamera();
		// False leaves the 3D renderers out of the capture; the captured backdrop is disabled
		// again in ChurchUIStatusTerm.
		App.captureNGUI.Enable( uiCamera, false );

		SetNextStatus( eChurchUIStatus.Load );
	}

	void ChurchUIStatusLoad()
	{
		topMenuWindow.Load();
		topExpWindow.Load();
		treatWindow.Load();
		prayWindow.Load();
		titleWindow.Load();
		moneyWindow.Load();

		SetNextStatus( eChurchUIStatus.Create );
	}

	void ChurchUIStatusCreate()
	{
		// Each check returns and stays in Create, retrying every frame until all six windows
		// report IsLoaded.
		if( !topMenuWindow.IsLoaded ) return;
		if( !topExpWindow.IsLoaded ) return;
		if( !treatWindow.IsLoaded ) return;
		if( !prayWindow.IsLoaded ) return;
		if( !titleWindow.IsLoaded ) return;
		if( !moneyWindow.IsLoaded ) return;

		topMenuWindow.CreateStart();
		topExpWindow.CreateStart();
		treatWindow.CreateStart();
		prayWindow.CreateStart();
		titleWindow.CreateStart();
		moneyWindow.CreateStart();

		// The money window stays open for the whole visit and is closed only in
		// ChurchUIStatusClose.
		moneyWindow.Open( 0 );
		SetNextStatus( eChurchUIStatus.InitTopMenu );
	}

	// メニュー
	void ChurchUIStatusInitTopMenu()
	{
		// What the last treatment dimmed is shown at full brightness again.
		colorChanger.Revert();
		moneyWindow.SetDispMoney();
		topMenuWindow.Open();
		topExpWindow.Open( 0 );
		topExpWindow.SetTextMessage();
		topExpWindow.SetFontColor();
		backCloseBtn.MoveWindow( true );

		SetNextStatus( eChurchUIStatus.UpdateTopMenu );
	}

	void ChurchUIStatusUpdateTopMenu()
	{
		// Back and close both leave the church from the menu, because there is nothing behind the
		// menu.
		if( PressCmnBtn != nsChurch.PressCmnBtn.None ){
			nxtChurchStatus = eChurchUIStatus.InitLeaveChurchMessage;
			SetNextStatus( eChurchUIStatus.TermTopMenu );
			return;
		}
		// Any other value leaves the status unchanged, so the menu keeps waiting.
		switch( topMenuWindow.PressBtn ){
		case nsChurch.TopMenuPressBtnc.Pray:
			nxtChurchStatus = eChurchUIStatus.InitPray;
			SetNextStatus( eChurchUIStatus.TermTopMenu );
			break;
		case nsChurch.TopMenuPressBtnc.Poison:
			treatKind = ChurchCtrlTreat.eTreatKind.Poison;
			nxtChurchStatus = eChurchUIStatus.InitTreat;
			SetNextStatus( eChurchUIStatus.TermTopMenu );
			break;
		case nsChurch.TopMenuPressBtnc.Death:
			treatKind = ChurchCtrlTreat.eTreatKind.Death;
			nxtChurchStatus = eChurchUIStatus.InitTreat;
			SetNextStatus( eChurchUIStatus.TermTopMenu );
			break;
		case nsChurch.TopMenuPressBtnc.Curse:
			treatKind = ChurchCtrlTreat.eTreatKind.Curse;
			nxtChurchStatus = eChurchUIStatus.InitTreat;
			SetNextStatus( eChurchUIStatus.TermTopMenu );
			break;
		}
	}

	void ChurchUIStatusTermTopMenu()
	{
		topMenuWindow.Close();

		SetNextStatus( nxtChurchStatus );
	}

	// 治療
	void ChurchUIStatusInitTreat()
	{
		ctrlTreat.Init( treatKind );

		SetNextStatus( eChurchUIStatus.UpdateTreat );
	}

	void ChurchUIStatusUpdateTreat()
	{
		// InitTopMenu once the treatment is done or backed out of, InitLeaveChurchMessage on close.
		eChurchUIStatus ret = ctrlTreat.Update();
		// None means the treatment is still running, so the treatment window stays open.
		if( ret != eChurchUIStatus.None ){
			treatWindow.Close();
			SetNextStatus( ret );
		}
	}

	// 祈る (セーブ)
	void ChurchUIStatusInitPray()
	{
		topExpWindow.Close();
		// The same flag is passed to Close in ChurchUIStatusTermPray and ChurchUIStatusClose.
		prayWindow.Open( ChurchPrayWindow.PRAY_SPECIAL_OPEN_CLOSE );
		prayWindow.SetWritingOfAdventure();
		prayWindow.SetSaveButtonEnabled( true );
		backCloseBtn.MoveWindow( true );
		isSaving = false;

		SetNextStatus( eChurchUIStatus.UpdatePray );
	}

	void ChurchUIStatusUpdatePray()
	{
		if( isSaving ){
			// The slot is written, then the list shows what the save files now hold.
			if( SaveCommonProcess.UpdateSave() ){
				return;
			}
			// Whether the save failed or succeeded, the window is reset below the same way.
			UIDebug.Log( "ChurchUI: pray " + ( SaveCommonProcess.HasAnySaveError() ? "failed" : "saved" ) );
			SaveCommonProcess.EndSave();
			isSaving = false;
			// Clears the stored press so the same slot is not saved again on the next frame.
			prayWindow.pressBtn = nsChurch.PrayPressBtn.None;
			prayWindow.SetWritingOfAdventure();
			prayWindow.SetSaveButtonEnabled( true );
			return;
		}

		if( PressCmnBtn == nsChurch.PressCmnBtn.Close ){
			nxtChurchStatus = eChurchUIStatus.InitLeaveChurchMessage;
			SetNextStatus( eChurchUIStatus.TermPray );
		}
		else if( PressCmnBtn == nsChurch.PressCmnBtn.Back ){
			nxtChurchStatus = eChurchUIStatus.InitTopMenu;
			SetNextStatus( eChurchUIStatus.TermPray );
		}
		else if( prayWindow.GetPressBtn() != nsChurch.PrayPressBtn.None ){
			// The save button is disabled before the save starts, so a second press cannot start
			// another save.
			prayWindow.SetSaveButtonEnabled( false );
			// The pressed button's value is cast to eSaveCommonProcess to name the slot to write,
			// saving the current map number with it.
			isSaving = SaveCommonProcess.StartSave( (eSaveCommonProcess)prayWindow.GetPressBtn(), eAutoSaveType.None,
				dq_mapjump.GetNowMapNo(), false, false );
		}
	}

	void ChurchUIStatusTermPray()
	{
		prayWindow.Close( ChurchPrayWindow.PRAY_SPECIAL_OPEN_CLOSE );
		backCloseBtn.MoveWindow( false );

		SetNextStatus( nxtChurchStatus );
	}

	// 去る
	void ChurchUIStatusInitLeaveChurchMessage()
	{
		backCloseBtn.MoveWindow( false );
		topExpWindow.Close();

		SetNextStatus( eChurchUIStatus.UpdateLeaveChurchMessage );
	}

	void ChurchUIStatusUpdateLeaveChurchMessage()
	{
		// MessageBox is called every frame and returns true once the player has clicked past the
		// farewell.
		if( MessageWindowUtility.MessageBox( msgPriestID + MSG_BYE, false, MessageWindow.Style.MessageClick,
			MessageWindow.Style.None, MessageWindow.Position.Upper, false, true, true ) )
		{
			SetNextStatus( eChurchUIStatus.Close );
		}
	}

	void ChurchUIStatusClose()
	{
		colorChanger.Revert();
		topMenuWindow.Close();
		topExpWindow.Close();
		treatWindow.Close();
		prayWindow.Close( ChurchPrayWindow.PRAY_SPECIAL_OPEN_CLOSE );
		titleWindow.Close();
		moneyWindow.Close( 0 );

		SetNextStatus( eChurchUIStatus.Destroy );
	}

	void ChurchUIStatusDestroy()
	{
		// The money window is checked and destroyed separately from this array.
		ChurchDelayWindow[] windows = { topMenuWindow, topExpWindow, treatWindow, prayWindow, titleWindow };
		foreach( ChurchDelayWindow window in windows ){
			// Returns and retries next frame while any window is still sliding, so no window is
			// destroyed mid-move.
			if( window.IsMove ) return;
		}
		if( moneyWindow.IsMove ) return;

		foreach( ChurchDelayWindow window in windows ){
			window.Destroy();
		}
		moneyWindow.Destroy();

		SetNextStatus( eChurchUIStatus.Term );
	}

	void ChurchUIStatusTerm()
	{
		FieldGUIManager.Get().RestoreRequest( FieldGUIManager.HideRequestPatturn.HideAll );
		// After the whole field interface is restored, the Talk pattern is hidden again.
		FieldGUIManager.Get().HideRequest( FieldGUIManager.HideRequestPatturn.Talk );
		// The statements after this still run in this frame, because Unity destroys the object
		// only later in the frame.
		NGUITools.Destroy( this.gameObject );

		App.captureNGUI.Disable();
		TalkMsgManager.Exit();
		TermPhysicalButtonManager();
	}

	public void OnClickPhysicalBackButton()
	{
		UIDebug.Log( "Press Physical BackButton." );
	}

	/// <summary>The quit dialog may open on the menu only.</summary>
	public bool CanOpenQuitDialog()
	{
		// The top menu's update step is the only status that allows the quit dialog.
		return currentStatus == eChurchUIStatus.UpdateTopMenu;
	}

	private void InitPhysicalButtonManager()
	{
		// Registers this screen for the physical buttons; TermPhysicalButtonManager removes it in
		// ChurchUIStatusTerm.
		UICamera.PushInterface( this );
	}

	private void TermPhysicalButtonManager()
	{
		UICamera.PopInterface( this );
	}
}
