/*
 * Runs the shop as a state machine that UpdateStatus steps once per call: each handler does its
 * work, names the next state with SetNextStatus, and ChangeNextStatus applies it at the end of
 * that call. The shared windows are loaded, then created only after every one reports IsLoaded;
 * after that the money window and character tabs open. The top menu, buy and sell each follow an
 * Init, Command, Term pattern. The Command state polls its controller until it returns a status
 * other than None, which is kept in nxtShopStatus. The Term state closes that part's windows and
 * then moves to the kept status. Closing passes through InitFin, UpdateFin, TermFin, Close,
 * Destroy and Term, which ends by destroying this object.
 */
using UnityEngine;

/// <summary>
/// The shop: its top menu (buy, sell, close) and the buy and sell dialogues of CtrlBuy and
/// CtrlSell over the shop's windows, which the view holds and this flow loads and creates. The
/// shop is dq_shop.shop_menu_info's (the event that opens the shop sets it). The party's field
/// tabs (FieldCharacterTab) must be up, as selling picks the member through them.
/// </summary>
[ExecuteInEditMode]
public class iShopUI : StateFlowBaseTemplate<iShopUI, eShopUIStatus>, IControlPhysicalButton, IPhysicalBackButton
{
	// Inspecterから設定するメンバ変数
	public iTopMenuWindow			topMenu;
	public iCloseBtnWindow			closeBtn;
	public iBackBtnWindow			backBtn;
	public iBackCloseBtnWindow		backCloseBtn;
	/// <summary>
	/// Its label is set by ShopUIStatusInitTopMenu and shared by both controllers, so buying and
	/// selling each drive it.
	/// </summary>
	public iMoneyWindow				moneyWindow;
	public iItemBuyWindow			buyWindow;
	/// <summary>
	/// Loaded and created again on entering either buy or sell, and shared by both controllers.
	/// </summary>
	public iIncDecWindow			incDecWindow;
	public iCharaSelectWindow		charSelWindow;
	public iPartyItemStatusWindow	partyItemWindow;
	public iItemSellWindow			sellWindow;
	public iItemSellBagWindow		sellBagWindow;

	/// <summary>
	/// Made in Awake, opened in ShopUIStatusInitBegin and closed in ShopUIStatusInitFin, so it
	/// stays up for the whole shop visit.
	/// </summary>
	nameShop.ShopCharTab	charTab;
	CtrlTopMenu				ctrlTopMenu;
	CtrlBuy					ctrlBuy;
	CtrlSell				ctrlSell;

	/// <summary>The state a Term state goes on to (what the menu or dialogue ended with).</summary>
	eShopUIStatus			nxtShopStatus;

	void Awake()
	{
		InitInstance( this );
		charTab = new nameShop.ShopCharTab();
	}

	void Start()
	{
		// The controllers take the inspector's window references. closeBtn is shared by the top
		// menu and buying, which is why ShopUIStatusTermBuy closes it too.
		ctrlTopMenu = new CtrlTopMenu( topMenu, closeBtn );
		ctrlBuy = new CtrlBuy( buyWindow, incDecWindow, moneyWindow, charSelWindow, partyItemWindow, backBtn, closeBtn, backCloseBtn );
		ctrlSell = new CtrlSell( sellWindow, sellBagWindow, incDecWindow, moneyWindow, backBtn, backCloseBtn );

		// The flow begins at Init only once Start has built the controllers, because the Init,
		// TermTopMenu and Command states use them.
		currentStatus	= eShopUIStatus.Init;
		updateStatus	= true;

		// Every field GUI element is hidden for the visit; ShopUIStatusTerm restores the same
		// HideAll pattern.
		FieldGUIManager.Get().HideRequest( FieldGUIManager.HideRequestPatturn.HideAll );

		// 店開き
		TalkMsgManager.Init( TalkMsgManager.PlaceID.Shop );
	}

	protected override void UpdateStatus()
	{
		switch( currentStatus ){
		case eShopUIStatus.Init:			ShopUIStatusInit();				break;
		case eShopUIStatus.Load:			ShopUIStatusLoad();				break;
		case eShopUIStatus.Create:			ShopUIStatusCreate();			break;
		case eShopUIStatus.InitBegin:		ShopUIStatusInitBegin();		break;

		case eShopUIStatus.InitTopMenu:		ShopUIStatusInitTopMenu();		break;
		case eShopUIStatus.CommandTopMenu:	ShopUIStatusCommandTopMenu();	break;
		case eShopUIStatus.TermTopMenu:		ShopUIStatusTermTopMenu();		break;

		case eShopUIStatus.LoadBuy:			ShopUIStatusLoadBuy();			break;
		case eShopUIStatus.CreateBuy:		ShopUIStatusCreateBuy();		break;
		case eShopUIStatus.InitBuy:			ShopUIStatusInitBuy();			break;
		case eShopUIStatus.CommandBuy:		ShopUIStatusCommandBuy();		break;
		case eShopUIStatus.TermBuy:			ShopUIStatusTermBuy();			break;

		case eShopUIStatus.LoadSell:		ShopUIStatusLoadSell();			break;
		case eShopUIStatus.CreateSell:		ShopUIStatusCreateSell();		break;
		case eShopUIStatus.InitSell:		ShopUIStatusInitSell();			break;
		case eShopUIStatus.CommandSell:		ShopUIStatusCommandSell();		break;
		case eShopUIStatus.TermSell:		ShopUIStatusTermSell();			break;

		case eShopUIStatus.MsgElse:			ShopUIStatusMsgElse();			break;

		case eShopUIStatus.InitFin:			ShopUIStatusInitFin();			break;
		case eShopUIStatus.UpdateFin:		ShopUIStatusUpdateFin();		break;
		case eShopUIStatus.TermFin:			ShopUIStatusTermFin();			break;

		case eShopUIStatus.Close:			ShopUIStatusClose();			break;
		case eShopUIStatus.Destroy:			ShopUIStatusDestroy();			break;
		case eShopUIStatus.Term:			ShopUIStatusTerm();				break;
		}

		// The wait states (Create, CreateBuy, CreateSell, UpdateFin, Destroy) return without
		// calling SetNextStatus until their windows are ready, and they rely on being run again on
		// later updates.
		ChangeNextStatus();
	}

	void ShopUIStatusInit()
	{
		// Pushes this object as the physical-button interface; ShopUIStatusTerm pops it with
		// TermPhysicalButtonManager.
		InitPhysicalButtonManager();
		Camera uiCamera = App.cameraManager.GetActiveUnityCamera();
		App.captureNGUI.Enable( uiCamera, false );

		SetNextStatus( eShopUIStatus.Load );
	}

	void ShopUIStatusLoad()
	{
		moneyWindow.Load();
		topMenu.Load();
		closeBtn.Load();
		backBtn.Load();
		backCloseBtn.Load();

		SetNextStatus( eShopUIStatus.Create );
	}

	void ShopUIStatusCreate()
	{
		// Creation waits for all five windows, so none of them is created before the slowest one
		// has loaded.
		if( !moneyWindow.IsLoaded ) return;
		if( !topMenu.IsLoaded ) return;
		if( !closeBtn.IsLoaded ) return;
		if( !backBtn.IsLoaded ) return;
		if( !backCloseBtn.IsLoaded ) return;

		moneyWindow.CreateStart();
		topMenu.CreateStart();
		closeBtn.CreateStart();
		backBtn.CreateStart();
		backCloseBtn.CreateStart();

		SetNextStatus( eShopUIStatus.InitBegin );
	}

	void ShopUIStatusInitBegin()
	{
		// The money window counts down after a purchase, so it does not follow the gold by itself.
		moneyWindow.Open( 0 );
		moneyWindow.SetAutoFlg( false );
		charTab.Open();

		SetNextStatus( eShopUIStatus.InitTopMenu );
	}

	// トップメニュー
	void ShopUIStatusInitTopMenu()
	{
		// Sets the label to the current gold each time the menu comes back, so a count left over
		// from buying or selling ends here.
		moneyWindow.SetDispMoney();
		topMenu.Open( 0 );
		closeBtn.Open( 0 );
		ctrlTopMenu.InitCommand();

		SetNextStatus( eShopUIStatus.CommandTopMenu );
	}

	void ShopUIStatusCommandTopMenu()
	{
		// None means the menu is still running; any other value is the state to enter after
		// ShopUIStatusTermTopMenu closes the menu.
		eShopUIStatus ret = ctrlTopMenu.UpdateCommand();
		if( ret != eShopUIStatus.None ){
			nxtShopStatus = ret;
			SetNextStatus( eShopUIStatus.TermTopMenu );
		}
	}

	void ShopUIStatusTermTopMenu()
	{
		ctrlTopMenu.TermCommand();
		topMenu.Close( 0 );
		closeBtn.Close( 0 );

		SetNextStatus( nxtShopStatus );
	}

	// 買う
	void ShopUIStatusLoadBuy()
	{
		buyWindow.Load();
		incDecWindow.Load();
		charSelWindow.Load();
		partyItemWindow.Load();

		SetNextStatus( eShopUIStatus.CreateBuy );
	}

	void ShopUIStatusCreateBuy()
	{
		if( !buyWindow.IsLoaded ) return;
		if( !incDecWindow.IsLoaded ) return;
		if( !charSelWindow.IsLoaded ) return;
		if( !partyItemWindow.IsLoaded ) return;

		buyWindow.CreateStart();
		incDecWindow.CreateStart();
		charSelWindow.CreateStart();
		partyItemWindow.CreateStart();

		SetNextStatus( eShopUIStatus.InitBuy );
	}

	void ShopUIStatusInitBuy()
	{
		// The goods come from the shop that the opening event set in dq_shop.shop_menu_info.
		ctrlBuy.Init( dq_shop.shop_menu_info.id );

		SetNextStatus( eShopUIStatus.CommandBuy );
	}

	void ShopUIStatusCommandBuy()
	{
		eShopUIStatus ret = ctrlBuy.Update();
		if( ret != eShopUIStatus.None ){
			nxtShopStatus = ret;
			SetNextStatus( eShopUIStatus.TermBuy );
		}
	}

	void ShopUIStatusTermBuy()
	{
		ctrlBuy.Term();
		// The list is disabled before it closes, so it takes no input while it slides out.
		buyWindow.SetEnable( false );
		buyWindow.Close();
		buyWindow.CloseDescriptWindow( false );
		incDecWindow.Close( 0 );
		charSelWindow.Close();
		partyItemWindow.Close( 0 );
		backBtn.Close( 0 );
		backCloseBtn.Close( 0 );
		// closeBtn is closed here because buying can show it, even though the top menu already
		// closed it on the way in.
		closeBtn.Close( 0 );

		SetNextStatus( nxtShopStatus );
	}

	// 売る
	void ShopUIStatusLoadSell()
	{
		sellWindow.Load();
		sellBagWindow.Load();
		incDecWindow.Load();

		SetNextStatus( eShopUIStatus.CreateSell );
	}

	void ShopUIStatusCreateSell()
	{
		if( !sellWindow.IsLoaded ) return;
		if( !sellBagWindow.IsLoaded ) return;
		if( !incDecWindow.IsLoaded ) return;

		sellWindow.CreateStart();
		sellBagWindow.CreateStart();
		incDecWindow.CreateStart();

		SetNextStatus( eShopUIStatus.InitSell );
	}

	void ShopUIStatusInitSell()
	{
		ctrlSell.Init();

		SetNextStatus( eShopUIStatus.CommandSell );
	}

	void ShopUIStatusCommandSell()
	{
		eShopUIStatus ret = ctrlSell.Update();
		if( ret != eShopUIStatus.None ){
			nxtShopStatus = ret;
			SetNextStatus( eShopUIStatus.TermSell );
		}
	}

	void ShopUIStatusTermSell()
	{
		ctrlSell.Term();
		sellWindow.SetEnable( false );
		// Both sell lists are disabled before closing, in the same way as the buy list.
		sellBagWindow.SetEnable( false );
		sellWindow.Close();
		sellBagWindow.Close();
		incDecWindow.Close( 0 );
		backBtn.Close( 0 );
		backCloseBtn.Close( 0 );

		SetNextStatus( nxtShopStatus );
	}

	/// <summary>Back from buying or selling: the top menu again.</summary>
	void ShopUIStatusMsgElse()
	{
		// Going through InitTopMenu reopens the menu and sets the money label again.
		SetNextStatus( eShopUIStatus.InitTopMenu );
	}

	// 終了
	void ShopUIStatusInitFin()
	{
		// Only the money window has to finish moving, which ShopUIStatusUpdateFin waits for; the
		// tabs and message window are not waited on.
		moneyWindow.Close( 0 );
		charTab.Close();
		MessageWindowUtility.Close( true );

		SetNextStatus( eShopUIStatus.UpdateFin );
	}

	void ShopUIStatusUpdateFin()
	{
		if( moneyWindow.IsMove ) return;

		SetNextStatus( eShopUIStatus.TermFin );
	}

	void ShopUIStatusTermFin()
	{
		SetNextStatus( eShopUIStatus.Close );
	}

	void ShopUIStatusClose()
	{
		// These are closed again in case a dialogue left one of them open; closing an already
		// closed window is called here regardless.
		topMenu.Close( 0 );
		closeBtn.Close( 0 );
		backBtn.Close( 0 );
		backCloseBtn.Close( 0 );

		SetNextStatus( eShopUIStatus.Destroy );
	}

	void ShopUIStatusDestroy()
	{
		// 子ウィンドウの破棄
		ShopDelayWindow[] windows = { topMenu, closeBtn, backBtn, backCloseBtn, moneyWindow, buyWindow, incDecWindow,
			charSelWindow, partyItemWindow, sellWindow, sellBagWindow };
		// If any of the eleven windows is still moving, none is destroyed and the whole check runs
		// again on the next update.
		foreach( ShopDelayWindow window in windows ){
			if( window.IsMove ) return;
		}
		foreach( ShopDelayWindow window in windows ){
			window.Destroy();
		}

		SetNextStatus( eShopUIStatus.Term );
	}

	void ShopUIStatusTerm()
	{
		// Undoes the HideAll request from Start, then hides the talk display separately.
		FieldGUIManager.Get().RestoreRequest( FieldGUIManager.HideRequestPatturn.HideAll );
		FieldGUIManager.Get().HideRequest( FieldGUIManager.HideRequestPatturn.Talk );
		NGUITools.Destroy( this.gameObject );

		// Capture, talk messages and the button interface are released after this object is
		// scheduled for destruction, reversing ShopUIStatusInit and Start.
		App.captureNGUI.Disable();
		TalkMsgManager.Exit();
		TermPhysicalButtonManager();
	}

	public void OnClickPhysicalBackButton()
	{
		// The shop only logs the key; it takes no action.
		UIDebug.Log( "Press Physical BackButton." );
	}

	/// <summary>
	/// The quit dialog may open only while no button window is shown and the dialogue running
	/// allows it, and never once the shop is closing.
	/// </summary>
	public bool CanOpenQuitDialog()
	{
		if( closeBtn.IsOpen || closeBtn.IsMove ) return false;
		if( backBtn.IsOpen || backCloseBtn.IsOpen ) return false;
		// During a buy or sell dialogue, the controller running it can also refuse.
		if( currentStatus == eShopUIStatus.CommandBuy && !ctrlBuy.CanOpenQuitDialog() ) return false;
		if( currentStatus == eShopUIStatus.CommandSell && !ctrlSell.CanOpenQuitDialog() ) return false;
		// Treats every status whose value is at least InitFin's as closing, so the closing states
		// must stay last in eShopUIStatus.
		if( currentStatus >= eShopUIStatus.InitFin ) return false;
		return true;
	}

	private void InitPhysicalButtonManager()
	{
		// Pushing this object routes the physical buttons to it until TermPhysicalButtonManager
		// pops it.
		UICamera.PushInterface( this );
	}

	private void TermPhysicalButtonManager()
	{
		UICamera.PopInterface( this );
	}
}
