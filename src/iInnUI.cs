/*
 * Runs the inn screen as a state machine over eInnUIStatus. UpdateStatus dispatches to the handler
 * for currentStatus; each handler asks for a next state with SetNextStatus, and ChangeNextStatus
 * runs after every dispatch. In the normal flow it loads and creates the menu, money window and
 * close button, shows the greeting, then waits for Stay, Rest or Close. It checks party money
 * against the price, runs CtrlRest, shows a farewell, then closes and destroys the child windows
 * and itself. When now_mode is 52 or more, it instead plays a sound, fades the scene in and goes
 * straight to the farewell. The object is registered with UICamera from Init until Term.
 */
using UnityEngine;

[ExecuteInEditMode]
public class iInnUI : StateFlowBaseTemplate<iInnUI, eInnUIStatus>, IControlPhysicalButton, IPhysicalBackButton
{
	// --------------------------------------------------
	// 終了メッセージの種類
	private enum eFinMode
	{
		Thankyou,
		Goodbye,
	};
	
	// 固定値
	public const float FADE_TIME = 0.5f;
	
	// Inspecterから設定するメンバ変数
	public iInnTopMenu topMenu;
	public iCloseBtnWindow closeBtn;
	public iMoneyWindow moneyWindow;
	nameShop.ShopCharTab charTab;
	
	// 補助変数
	eInnUIStatus nxtInnStatus;
	/// <summary>
	/// Static, so the mode chosen last time stays set across inn screens; InitFin reads it even on
	/// paths that never chose Stay or Rest.
	/// </summary>
	static eInnMode innMode;
	/// <summary>
	/// Defaults to Thankyou; only the close button sets Goodbye.
	/// </summary>
	eFinMode finMode;
	dqCScene pScene;
	dqCScene.NOW_SCN timeBand;
	CtrlRest ctrlRest = null;
	
	// 旅の宿情報
	int innId;
	dq_shop.INN_DATA innData;
	int innMoneyAll;
	
	public enum eMES_NO
	{
		INTRO_DAY1 = 0,	// こんにちは
		INTRO_NIGHT1,	// こんばんは
		INTRO_DAY2 = 10,	// こんにちは
		INTRO_NIGHT2,	// こんばんは
		REST = 20,		// 休憩
		STAYED = 30,	// 泊まる
		RESTED,			// 休んだ
		MONEY_SHORT = 40,	// お金が足りない
		BYE,			// さようなら
	};
	/// <summary>
	/// Message IDs for MessageWindowUtility.MessageBox, each built as 10000 plus an eMES_NO value;
	/// INTRO_NIGHT2 (11) becomes 10011.
	/// </summary>
	int[] mMsgNo;
	
	// --------------------------------------------------
	// Unity関数
	void Awake()
	{
		InitInstance(this);
		charTab = new nameShop.ShopCharTab();
		ctrlRest = new CtrlRest();
	}
	
	void Start()
	{
		innId = dq_shop.shop_menu_info.id;
		innData = dq_shop.GetInnData( innId );
		int num_party = user_param.CheckNowPartyExistNum();
		int aliveNum = 0;
		CUserData userData = dq_main.SaveData.UserData;
		for( int i=0; i<num_party; i++ )
		{
			if( 0 < userData.GetHpNowEasy( i ) )
			{
				aliveNum++;
			}
		}
		
		// Only members with HP above zero are charged; with 10 gold per person and 3 of 4 alive,
		// the price is 30.
		innMoneyAll = innData.GetGold() * aliveNum;;
		
		currentStatus	= eInnUIStatus.Init;
		updateStatus	= true;
		
		// シーン独自のゲームオブジェクトを制御している場合は
		// 何かしらの制御を入れて UIを張り付けてる fieldGUI と干渉しないようにする
		FieldGUIManager.Get ().HideRequest (FieldGUIManager.HideRequestPatturn.HideAll);
		
		pScene = dq_main.GetActiveScene();
		// Read once here and passed to topMenu.Open each time the menu opens.
		timeBand = (dqCScene.NOW_SCN)pScene.GetNowTimeBand();
		
		// TALK_MESS_ID no load
		TalkMsgManager.Init(TalkMsgManager.PlaceID.Shop);
	}
	
	// --------------------------------------------------
	// ステータス制御
	protected override void UpdateStatus()
	{
		switch( currentStatus ){
		case eInnUIStatus.Init:				InnUIStatusInit();				break;
		case eInnUIStatus.Load:				InnUIStatusLoad();				break;
		case eInnUIStatus.Create:			InnUIStatusCreate();			break;
			
		case eInnUIStatus.InitBegin:		InnUIStatusInitBegin();		break;
		case eInnUIStatus.UpdateBegin:		InnUIStatusUpdateBegin();		break;
		case eInnUIStatus.TermBegin:		InnUIStatusTermBegin();			break;
			
		case eInnUIStatus.InitTopMenu:		InnUIStatusInitTopMenu();		break;
		case eInnUIStatus.UpdateTopMenu:	InnUIStatusUpdateTopMenu();		break;
		case eInnUIStatus.TermTopMenu:		InnUIStatusTermTopMenu();		break;
			
		case eInnUIStatus.InitCheckMoney:	InnUIStatusInitCheckMoney();	break;
		case eInnUIStatus.UpdateCheckMoney:	InnUIStatusUpdateCheckMoney();	break;
		case eInnUIStatus.TermCheckMoney:	InnUIStatusTermCheckMoney();	break;
			
		case eInnUIStatus.InitStay:			InnUIStatusInitStay();			break;
		case eInnUIStatus.UpdateStay:		InnUIStatusUpdateStay();		break;
		case eInnUIStatus.TermStay:			InnUIStatusTermStay();			break;
			
		case eInnUIStatus.InitRest:			InnUIStatusInitRest();			break;
		case eInnUIStatus.UpdateRest:		InnUIStatusUpdateRest();		break;
		case eInnUIStatus.TermRest:			InnUIStatusTermRest();			break;
			
		case eInnUIStatus.InitMePlay:		InnUIStatusInitMePlay();		break;
		case eInnUIStatus.UpdateMePlay:		InnUIStatusUpdateMePlay();		break;
		case eInnUIStatus.TermMePlay:		InnUIStatusTermMePlay();		break;
			
		case eInnUIStatus.InitFadeIn:		InnUIStatusInitFadeIn();		break;
		case eInnUIStatus.UpdateFadeIn:		InnUIStatusUpdateFadeIn();		break;
		case eInnUIStatus.TermFadeIn:		InnUIStatusTermFadeIn();		break;
			
		case eInnUIStatus.InitFin:			InnUIStatusInitFin();			break;
		case eInnUIStatus.UpdateFin:		InnUIStatusUpdateFin();			break;
		case eInnUIStatus.TermFin:			InnUIStatusTermFin();			break;
			
		case eInnUIStatus.Close:			InnUIStatusClose();				break;
		case eInnUIStatus.Destroy:			InnUIStatusDestroy();			break;
		case eInnUIStatus.Term:				InnUIStatusTerm();				break;
		}
		
		// Called after every handler, whether or not that handler asked for a change.
		ChangeNextStatus();
	}
	
	// 初期処理
	void InnUIStatusInit()
	{
		// Pushes this object onto UICamera's interface stack; it is popped only in
		// InnUIStatusTerm.
		InitPhysicalButtonManager();
		Camera uiCamera = App.cameraManager.GetActiveUnityCamera();
		App.captureNGUI.Enable( uiCamera, false );
		
		SetNextStatus( eInnUIStatus.Load );
	}
	
	void InnUIStatusLoad()
	{
		// Below 52 builds the normal menu; otherwise no child window is loaded.
		if( dq_shop.shop_menu_info.now_mode < 52 ){
			// 子を読み込む
			topMenu.Load();
			moneyWindow.Load();
			closeBtn.Load();
			
			SetNextStatus( eInnUIStatus.Create );
		}
		else{
			// 二人でプレイモード
			SetNextStatus( eInnUIStatus.InitMePlay );
		}
	}
	
	void InnUIStatusCreate()
	{
		// 子の読み込みを終えているかチェックする
		if( !topMenu.IsLoaded ) return;
		if( !moneyWindow.IsLoaded ) return;
		if( !closeBtn.IsLoaded ) return;
			
		topMenu.CreateStart();
		moneyWindow.CreateStart();
		closeBtn.CreateStart();
		
		// 子の作成待ち
		while( !topMenu.IsCreateWindow );
		while( !moneyWindow.IsCreateWindow );
		while( !closeBtn.IsCreateWindow );
		
		SetNextStatus( eInnUIStatus.InitBegin );
	}
	
	void InnUIStatusInitBegin()
	{
		mMsgNo = new int[2];
		// Picks a two-page greeting by people and stores the price in tag slot 0 so the message
		// can show it.
		if( dq_shop.shop_menu_info.people == 0 ){
			mMsgNo[0] = 10000 + (int)eMES_NO.INTRO_DAY1;
			mMsgNo[1] = 10000 + (int)eMES_NO.INTRO_DAY2;
		}
		else{
			mMsgNo[0] = 10000 + (int)eMES_NO.INTRO_NIGHT1;
			mMsgNo[1] = 10000 + (int)eMES_NO.INTRO_NIGHT2;
		}

		MessageWindowUtility.SetTagValue( 0, innMoneyAll );
		SetNextStatus( eInnUIStatus.UpdateBegin );
	}
	
	void InnUIStatusUpdateBegin()
	{
		// Polled every frame until MessageBox returns true. When IsMessageClick(1) reports true
		// first, the windows open early; InitTopMenu opens them again.
		if( MessageWindowUtility.MessageBox( mMsgNo, false,
			MessageWindow.Style.MessageClick, MessageWindow.Style.Message,
			MessageWindow.Position.Upper, false ) )
		{
			SetNextStatus( eInnUIStatus.TermBegin );
		}
		else if( MessageWindowUtility.IsMessageClick( 1 ) )
		{
			moneyWindow.Open( 0 );
			topMenu.Open( timeBand );
			charTab.Open();
		}
	}
	
	void InnUIStatusTermBegin()
	{
		SetNextStatus( eInnUIStatus.InitTopMenu );
	}
	
	// 初期処理
	void InnUIStatusInitTopMenu()
	{
		moneyWindow.Open( 0 );
		topMenu.Open( timeBand );
		moneyWindow.SetAutoFlg( false );
		closeBtn.Open( 0 );
		charTab.Open();
		
		SetNextStatus( eInnUIStatus.UpdateTopMenu );
	}
	
	void InnUIStatusUpdateTopMenu()
	{
		// The close button is checked first, so it wins over a menu press in the same frame.
		// nxtInnStatus holds where to go after TermTopMenu closes the windows.
		if( closeBtn.PressBtn == nameShop.ePressCmnBtn.Close )
		{
			finMode = eFinMode.Goodbye;
			nxtInnStatus = eInnUIStatus.InitFin;
			SetNextStatus( eInnUIStatus.TermTopMenu );
		}
		else if( topMenu.PressBtn == eInnPressBtn.Stay )
		{
			innMode		= eInnMode.Stay;
			nxtInnStatus	= eInnUIStatus.InitCheckMoney;
			SetNextStatus( eInnUIStatus.TermTopMenu );
		}
		else if( topMenu.PressBtn == eInnPressBtn.Rest )
		{
			innMode		= eInnMode.Rest;
			nxtInnStatus	= eInnUIStatus.InitCheckMoney;
			SetNextStatus( eInnUIStatus.TermTopMenu );
		}
	}
	
	void InnUIStatusTermTopMenu()
	{
		topMenu.Close();
		closeBtn.Close( 0 );
		charTab.Close();
		SetNextStatus( nxtInnStatus );
	}
	
	void InnUIStatusInitCheckMoney()
	{
		// The check uses >=, so a party with exactly 30 gold can pay a price of 30. Money is not
		// taken here; CtrlRest gets the price.
		if( user_param.GetPartyMoney() >= innMoneyAll ){
			if( innMode == eInnMode.Stay ){
				SetNextStatus( eInnUIStatus.InitStay );
			}
			else{
				SetNextStatus( eInnUIStatus.InitRest );
			}
		}
		else{
			// Reuses the two-slot array made in InitBegin, which always runs before this state.
			mMsgNo[0] = 10000 + (int)eMES_NO.MONEY_SHORT;
			mMsgNo[1] = 10000 + (int)eMES_NO.BYE;
			SetNextStatus( eInnUIStatus.UpdateCheckMoney );
		}
	}
	
	void InnUIStatusUpdateCheckMoney()
	{
		if( MessageWindowUtility.MessageBox( mMsgNo, false,
			MessageWindow.Style.MessageClick, MessageWindow.Style.None,
			MessageWindow.Position.Upper, false ) )
		{
			SetNextStatus( eInnUIStatus.TermCheckMoney );
		}
	}
	
	void InnUIStatusTermCheckMoney()
	{
		SetNextStatus( eInnUIStatus.Close );
	}
	
	// 初期処理
	void InnUIStatusInitStay()
	{
		topMenu.Close();
		closeBtn.Close( 0 );
		charTab.Close();
		// Stay and Rest differ only in the mode passed to CtrlRest; both close the menu windows
		// first and end in Close.
		ctrlRest.Init( eInnMode.Stay, innMoneyAll );
		
		SetNextStatus( eInnUIStatus.UpdateStay );
	}
	
	void InnUIStatusUpdateStay()
	{
		if( ctrlRest.Update() )
		{
			SetNextStatus( eInnUIStatus.TermStay );
		}
	}
	
	void InnUIStatusTermStay()
	{
		SetNextStatus( eInnUIStatus.Close );
	}
	
	// 初期処理
	void InnUIStatusInitRest()
	{
		topMenu.Close();
		closeBtn.Close( 0 );
		charTab.Close();
		ctrlRest.Init( eInnMode.Rest, innMoneyAll );
		
		SetNextStatus( eInnUIStatus.UpdateRest );
	}
	
	void InnUIStatusUpdateRest()
	{
		if( ctrlRest.Update() )
		{
			SetNextStatus( eInnUIStatus.TermRest );
		}
	}
	
	void InnUIStatusTermRest()
	{
		SetNextStatus( eInnUIStatus.Close );
	}
	
	// 二人でプレイモード
	void InnUIStatusInitMePlay()
	{
		// Retries each frame until the streamed sound has finished fading out.
		if( !snd_strm.AfterFadeOutWait() )
		{
			return;
		}
		
		GUISound.PlayMe( 52, true );
		
		SetNextStatus( eInnUIStatus.UpdateMePlay );
	}
	
	void InnUIStatusUpdateMePlay()
	{
		// Moves on once MonitorMe reports false.
		if( !GUISound.MonitorMe() )
		{
			SetNextStatus( eInnUIStatus.TermMePlay );
		}
	}
	
	void InnUIStatusTermMePlay()
	{
		SetNextStatus( eInnUIStatus.InitFadeIn );
	}
	
	// フェードイン処理
	void InnUIStatusInitFadeIn()
	{
		pScene.PlayBGM( 0, -1 );
		pScene.PlayEnvBGM( 0, 1.0f );
		// 宿発動直後は CHARAシーンが LOAD なので
		// ここで ACTIVE にする
		for( int i=64; i<96; i++ ){
			if( ( pScene.GetStatus( SCNID.CHARA, i ) & SCN_ST.LOAD ) != 0 ){
				pScene.SetActive( SCNID.CHARA, i );
			}
		}
		
		dq_menu.GetCmdEnvInfo().GetScene().FadeIn( 1 );
		
		// Fades brightness from 0 to 1 over FADE_TIME (0.5 s); InnUIStatusUpdateFadeIn advances it
		// each frame.
		FadeBrightness.Start( 0.0f, 1.0f, FADE_TIME, false );
		
		SetNextStatus( eInnUIStatus.UpdateFadeIn );
	}
	
	void InnUIStatusUpdateFadeIn()
	{
		FadeBrightness.Update();
		
		if( !FadeBrightness.IsFading() )
		{
			SetNextStatus( eInnUIStatus.TermFadeIn );
		}
	}
	
	void InnUIStatusTermFadeIn()
	{
		SetNextStatus( eInnUIStatus.InitFin );
	}
	
	// またきてのメッセージ
	void InnUIStatusInitFin()
	{
		moneyWindow.Close( 0 );
		charTab.Close();
		// A new one-message array replaces the earlier one.
		mMsgNo = new int[1];
		switch( finMode )
		{
		case eFinMode.Thankyou:
			switch( innMode )
			{
			case eInnMode.Rest:		mMsgNo[0]=10000 + (int)eMES_NO.STAYED;	break;
			case eInnMode.Stay:		mMsgNo[0]=10000 + (int)eMES_NO.STAYED;	break;
			}
			break;
		case eFinMode.Goodbye:		mMsgNo[0]=10000 + (int)eMES_NO.BYE;		break;
		}
		
		SetNextStatus( eInnUIStatus.UpdateFin );
	}
	
	void InnUIStatusUpdateFin()
	{
		if( MessageWindowUtility.MessageBox( mMsgNo, false,
			MessageWindow.Style.MessageClick, MessageWindow.Style.None,
			MessageWindow.Position.Upper, false ) )
		{
			SetNextStatus( eInnUIStatus.TermFin );
		}
	}
	
	void InnUIStatusTermFin()
	{
		SetNextStatus( eInnUIStatus.Close );
	}
	
	void InnUIStatusClose()
	{
		closeBtn.Close( 0 );
		topMenu.Close();
		charTab.Close();
		SetNextStatus( eInnUIStatus.Destroy );
	}
	
	void InnUIStatusDestroy()
	{
		// 子ウィンドウの破棄
		if( closeBtn.IsMove )	return;
		if( topMenu.IsMove )	return;
		if( moneyWindow.IsMove ) return;
		
		closeBtn.Destroy();
		topMenu.Destroy();
		moneyWindow.Destroy();
		while( closeBtn.IsCreateWindow );
		while( topMenu.IsCreateWindow );
		while( moneyWindow.IsCreateWindow );
		
		SetNextStatus( eInnUIStatus.Term );
	}
	
	void InnUIStatusTerm()
	{
		// Undoes the HideAll request made in Start, then hides the talk UI.
		FieldGUIManager.Get ().RestoreRequest (FieldGUIManager.HideRequestPatturn.HideAll);
		FieldGUIManager.Get ().HideRequest (FieldGUIManager.HideRequestPatturn.Talk);
		NGUITools.Destroy( this.gameObject );
		
		// カメラ設定を戻す
		App.captureNGUI.Disable();
		// Ends the TalkMsgManager session started in Start, then pops the UICamera entry pushed in
		// InnUIStatusInit.
		TalkMsgManager.Exit();
		TermPhysicalButtonManager();
	}
	
	
	public void OnClickPhysicalBackButton()
	{
		UIDebug.Log("Press Physical BackButton.");
	}
	
	/// <summary>
	/// Refuses while the close button is open or moving, or when CtrlRest refuses during Stay or
	/// Rest. Any status whose integer value is at least Close's is also treated as shutting down.
	/// </summary>
	public bool CanOpenQuitDialog()
	{
		bool ret = true;
		
		if( closeBtn.IsOpen || closeBtn.IsMove )
		{
			return false;
		}
		
		if( currentStatus == eInnUIStatus.UpdateStay
			|| currentStatus == eInnUIStatus.UpdateRest )
		{
			if( !ctrlRest.CanOpenQuitDialog() )
			{
				return false;
			}
		}
		
		if( (int)(currentStatus) >= (int)(eInnUIStatus.Close) )
		{
			return false;
		}
		
		return ret;
	}
	
	private void InitPhysicalButtonManager()
	{
		UICamera.PushInterface ( this );
	}
	
	private void TermPhysicalButtonManager()
	{
		UICamera.PopInterface ( this );
	}
}
