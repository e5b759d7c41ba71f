/*
 * Runs the bank as a status machine that UpdateStatus steps each frame: every step handler does
 * its work and calls SetNextStatus, then ChangeNextStatus is called. The five windows are loaded,
 * created once all report IsLoaded, then the menu and close button open. A menu choice hands
 * control to CtrlColculator until it returns a status, and Close leads to the farewell message.
 * Teardown closes every window, waits until none is moving, destroys them, and undoes the field
 * GUI hiding and the interface push made at the start.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bank: its menu (deposit, withdraw, close) and the keypad dialogue of CtrlColculator, which
/// moves the amount between the gold in hand and the gold in the bank. The windows are the
/// view's; this flow loads and creates them. It ends with the banker's farewell.
/// </summary>
[ExecuteInEditMode]
public class iBankUI : StateFlowBaseTemplate<iBankUI, eBankUIStatus>, IControlPhysicalButton, IPhysicalBackButton
{
	/// <summary>The banker's farewell.</summary>
	private const int MSG_BYE = 11033;

	// Inspecterから設定するメンバ変数
	public iBankTopMenuWindow		topMenu;
	public iCloseBtnWindow			closeBtn;
	public iBackCloseBtnWindow		backCloseBtn;
	public iMoneyWindow				moneyWindow;
	public iBankColculatorWindow	colculatorWindow;

	public int[]		mMsgNo;							//メッセージ番号配列
	public List<int>	mMsgNoList = new List<int>();	//メッセージ番号リスト

	/// <summary>
	/// Stays None until a menu choice, and InitTopMenu resets it to None each time the menu
	/// reopens.
	/// </summary>
	private eBankMode		bankMode = eBankMode.None;
	/// <summary>
	/// Where TermTopMenu goes once the menu and close button are closed: InitFin after Close,
	/// InitColculator after Deposit or Withdraw.
	/// </summary>
	private eBankUIStatus	nxtBankStatus;
	private CtrlColculator	ctrlColculator;	//計算機

	/// <summary>Deposit or withdraw, as chosen on the menu.</summary>
	public eBankMode BankMode
	{
		get { return bankMode; }
	}

	void Awake()
	{
		InitInstance( this );
		// The keypad controller gets this flow, and BankUIStatusInitColculator calls its Init each
		// time the keypad opens.
		ctrlColculator = new CtrlColculator( this );
	}

	void Start()
	{
		currentStatus	= eBankUIStatus.Init;
		updateStatus	= true;

		// Hides the field GUI for the bank's lifetime; BankUIStatusTerm restores it.
		FieldGUIManager.Get().HideRequest( FieldGUIManager.HideRequestPatturn.HideAll );

		// 店開き
		TalkMsgManager.Init( TalkMsgManager.PlaceID.Shop );
	}

	protected override void UpdateStatus()
	{
		switch( currentStatus ){
		case eBankUIStatus.Init:				BankUIStatusInit();				break;
		case eBankUIStatus.Load:				BankUIStatusLoad();				break;
		case eBankUIStatus.Create:				BankUIStatusCreate();			break;
		case eBankUIStatus.InitTopMenu:			BankUIStatusInitTopMenu();		break;
		case eBankUIStatus.UpdateTopMenu:		BankUIStatusUpdateTopMenu();	break;
		case eBankUIStatus.TermTopMenu:			BankUIStatusTermTopMenu();		break;
		case eBankUIStatus.InitColculator:		BankUIStatusInitColculator();	break;
		case eBankUIStatus.UpdateColculator:	BankUIStatusUpdateColculator();	break;
		case eBankUIStatus.InitFin:				BankUIStatusInitFin();			break;
		case eBankUIStatus.UpdateFin:			BankUIStatusUpdateFin();		break;
		case eBankUIStatus.Close:				BankUIStatusClose();			break;
		case eBankUIStatus.Destroy:				BankUIStatusDestroy();			break;
		case eBankUIStatus.Term:				BankUIStatusTerm();				break;
		}

		ChangeNextStatus();
	}

	void BankUIStatusInit()
	{
		InitPhysicalButtonManager();
		Camera uiCamera = App.cameraManager.GetActiveUnityCamera();
		App.captureNGUI.Enable( uiCamera, false );

		SetNextStatus( eBankUIStatus.Load );
	}

	void BankUIStatusLoad()
	{
		topMenu.Load();
		closeBtn.Load();
		backCloseBtn.Load();
		moneyWindow.Load();
		colculatorWindow.Load();

		SetNextStatus( eBankUIStatus.Create );
	}

	void BankUIStatusCreate()
	{
		// Each early return leaves the status at Create, so this step repeats every frame until
		// all five windows have loaded.
		if( !topMenu.IsLoaded ) return;
		if( !closeBtn.IsLoaded ) return;
		if( !backCloseBtn.IsLoaded ) return;
		if( !moneyWindow.IsLoaded ) return;
		if( !colculatorWindow.IsLoaded ) return;

		topMenu.CreateStart();
		closeBtn.CreateStart();
		backCloseBtn.CreateStart();
		moneyWindow.CreateStart();
		colculatorWindow.CreateStart();

		// The money window opens only here and stays open through the menu and keypad until
		// BankUIStatusClose.
		moneyWindow.Open( 0 );
		SetNextStatus( eBankUIStatus.InitTopMenu );
	}

	// メニュー
	void BankUIStatusInitTopMenu()
	{
		bankMode = eBankMode.None;
		moneyWindow.SetDispMoney();
		topMenu.Open();
		closeBtn.Open( 0 );

		SetNextStatus( eBankUIStatus.UpdateTopMenu );
	}

	void BankUIStatusUpdateTopMenu()
	{
		// Close is checked before the menu's choice, so if both are set in the same frame the bank
		// closes.
		if( closeBtn.PressBtn == nameShop.ePressCmnBtn.Close ){
			nxtBankStatus = eBankUIStatus.InitFin;
			SetNextStatus( eBankUIStatus.TermTopMenu );
		}
		else if( topMenu.PressBtn != eBankMode.None ){
			bankMode = topMenu.PressBtn;
			nxtBankStatus = eBankUIStatus.InitColculator;
			SetNextStatus( eBankUIStatus.TermTopMenu );
		}
	}

	void BankUIStatusTermTopMenu()
	{
		topMenu.Close();
		closeBtn.Close( 0 );

		// Both windows are closed before either branch continues, so the keypad and the farewell
		// never start with the menu still open.
		SetNextStatus( nxtBankStatus );
	}

	// 計算機
	void BankUIStatusInitColculator()
	{
		ctrlColculator.Init();

		SetNextStatus( eBankUIStatus.UpdateColculator );
	}

	void BankUIStatusUpdateColculator()
	{
		// InitTopMenu after Back, InitFin once a deposit or withdrawal is done or cancelled.
		eBankUIStatus ret = ctrlColculator.Update();
		// None means the keypad is still running; any other status first lets the controller tear
		// down with Term.
		if( ret != eBankUIStatus.None ){
			ctrlColculator.Term();
			SetNextStatus( ret );
		}
	}

	// 終了
	void BankUIStatusInitFin()
	{
		moneyWindow.SetDispMoney();
		// The list is rebuilt so the message box gets exactly one message, the farewell.
		mMsgNoList.Clear();
		mMsgNoList.Add( MSG_BYE );
		mMsgNo = mMsgNoList.ToArray();

		SetNextStatus( eBankUIStatus.UpdateFin );
	}

	void BankUIStatusUpdateFin()
	{
		// Called every frame, and the status changes only on the frame it returns true.
		if( MessageWindowUtility.MessageBox( mMsgNo, false, MessageWindow.Style.MessageClick,
			MessageWindow.Style.None, MessageWindow.Position.Upper, false, true, true ) )
		{
			SetNextStatus( eBankUIStatus.Close );
		}
	}

	void BankUIStatusClose()
	{
		moneyWindow.Close( 0 );
		closeBtn.Close( 0 );
		backCloseBtn.Close( 0 );
		topMenu.Close();
		colculatorWindow.Close();
		MessageWindowUtility.Close( true );

		SetNextStatus( eBankUIStatus.Destroy );
	}

	void BankUIStatusDestroy()
	{
		// 破棄が終わるまで先にいってはならない
		if( topMenu.IsMove ) return;
		// The windows are destroyed only after none of them is moving, so no closing window is
		// destroyed mid-move.
		if( closeBtn.IsMove ) return;
		if( backCloseBtn.IsMove ) return;
		if( moneyWindow.IsMove ) return;
		if( colculatorWindow.IsMove ) return;

		topMenu.Destroy();
		closeBtn.Destroy();
		backCloseBtn.Destroy();
		moneyWindow.Destroy();
		colculatorWindow.Destroy();

		SetNextStatus( eBankUIStatus.Term );
	}

	void BankUIStatusTerm()
	{
		FieldGUIManager.Get().RestoreRequest( FieldGUIManager.HideRequestPatturn.HideAll );
		// Undoes the HideAll from Start, then keeps the Talk part hidden.
		FieldGUIManager.Get().HideRequest( FieldGUIManager.HideRequestPatturn.Talk );
		NGUITools.Destroy( this.gameObject );

		App.captureNGUI.Disable();
		TalkMsgManager.Exit();
		// Pops the interface pushed in BankUIStatusInit.
		TermPhysicalButtonManager();
	}

	public void OnClickPhysicalBackButton()
	{
		// The flow itself only logs the device's back key.
		UIDebug.Log( "Press Physical BackButton." );
	}

	/// <summary>
	/// The quit dialog may open only while no button window is shown and the keypad allows it,
	/// and never once the bank is closing.
	/// </summary>
	public bool CanOpenQuitDialog()
	{
		if( closeBtn.IsOpen || closeBtn.IsMove ) return false;
		if( backCloseBtn.IsOpen || backCloseBtn.IsMove ) return false;
		if( currentStatus == eBankUIStatus.UpdateColculator && !ctrlColculator.CanOpenQuitDialog() ) return false;
		// Covers InitFin and every status whose value is higher, which by the switch's order are
		// the closing steps.
		if( currentStatus >= eBankUIStatus.InitFin ) return false;
		return true;
	}

	private void InitPhysicalButtonManager()
	{
		UICamera.PushInterface( this );
	}

	private void TermPhysicalButtonManager()
	{
		UICamera.PopInterface( this );
	}
}
