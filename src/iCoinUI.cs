/*
 * Runs the coin purchase screen as a status machine. UpdateStatus dispatches one handler per call
 * on currentStatus and then calls ChangeNextStatus. Init through Create load the money window,
 * close button and calculator, and wait until each has loaded and been built. InitBegin prepares
 * the greeting, then either hands control to CtrlCoinColculator until its Update reports the end,
 * or shows the full-coins message. Close, Destroy and Term then wait for the windows to stop
 * moving, destroy them, restore the field GUI and destroy this object. mMsgNoList and mMsgNo are
 * shared with the controller, which appends to or replaces them.
 */
using System.Collections.Generic;
using UnityEngine;


// コイン発行所UI
//
[ExecuteInEditMode()]
public class iCoinUI : StateFlowBaseTemplate<iCoinUI, eCoinUIStatus>, IControlPhysicalButton, IPhysicalBackButton
{
	/// <summary>
	/// Each value is the one before it plus an offset: INTRO 0, HOW_MANY 1, BYE_CANCEL 2, BYE_BUY
	/// 5, BUY_CONFIRM 10, BYE_FULL_COIN 14, BUY_CONFIRM_LIMIT 20. Changing one offset shifts every
	/// value after it.
	/// </summary>
	public enum eMES_NO{
		INTRO				= 0		,	// //はじめまして
		HOW_MANY			= eMES_NO.INTRO	+ 1		,

		BYE_CANCEL			= eMES_NO.HOW_MANY	+ 1		,	// //さようなら
		BYE_BUY				= eMES_NO.BYE_CANCEL	+ 3		,	// //さようなら
		BUY_CONFIRM			= eMES_NO.BYE_BUY	+ 5		,
		BYE_FULL_COIN		= eMES_NO.BUY_CONFIRM	+ 4		,	// //さようなら（所持コイン最大数）
		BUY_CONFIRM_LIMIT	= eMES_NO.BYE_FULL_COIN + 6		,
	}

	// 1コインの値段
	public const int COIN_PRICE = 20;	// 1コイン20G

	public	iCloseBtnWindow		closeBtn;
	public	iMoneyWindow		moneyWindow;
	public	iCoinColculatorWindow	colculatorWindow;

	/// <summary>
	/// The array is what MessageBox receives. The list collects message numbers and is turned into
	/// the array with ToArray.
	/// </summary>
	public int[] mMsgNo;	//メッセージ番号配列
	public System.Collections.Generic.List<int> mMsgNoList;	//メッセージ番号リスト
	CtrlCoinColculator	ctrlColculator;	//計算機
	/// <summary>
	/// These flags make CreateStart and Destroy run only once while later updates keep polling the
	/// windows.
	/// </summary>
	bool	mCreateStarted;	//生成開始済み
	bool	mDestroyStarted;	//破棄開始済み

	////////////////////////////////////////////////////////////////////////////
	// System Default
	////////////////////////////////////////////////////////////////////////////
	void Awake()
	{
		// オンリーワン設定
		InitInstance( this );

		//計算機
		ctrlColculator = new CtrlCoinColculator( this );
	}
	
	// Use this for initialization
	void Start()
	{
		// The first status to run is Init, with status updates switched on.
		currentStatus = eCoinUIStatus.Init;
		updateStatus  = true;

		//フィールドGUIを無効にします
		FieldGUIManager.Get().HideRequest( FieldGUIManager.HideRequestPatturn.HideAll );

		// コインウインドウ上にNGUIメッセージウインドウを表示させるために
		// D3Dからnguiへ移動
		// 店開き
		TalkMsgManager.Init( TalkMsgManager.PlaceID.Shop );

	}
	public string GetCoinStr()
	{
		return dq_main.SaveData.CasinoData.Coin.ToString();
	}
	////////////////////////////////////////////////////////////////////////////
	// ステータス毎の処理
	////////////////////////////////////////////////////////////////////////////
	protected override void	UpdateStatus()
	{
		// Exactly one handler runs per call. A handler that sets no next status is polled again.
		switch( currentStatus ){
			case eCoinUIStatus.Init:				CoinUIStatusInit();					break;	//初期化
			case eCoinUIStatus.Load:				CoinUIStatusLoad();					break;	//ロード
			case eCoinUIStatus.Create:				CoinUIStatusCreate();				break;	//生成
			case eCoinUIStatus.InitBegin:			CoinUIStatusInitBegin();			break;	//初期化開始
			case eCoinUIStatus.UpdateBegin:			CoinUIStatusUpdateBegin();			break;	//更新中
			case eCoinUIStatus.TermBegin:			CoinUIStatusTermBegin();			break;	//終了開始
			case eCoinUIStatus.InitBuy:				CoinUIStatusInitBuy();				break;	//購入初期化
			case eCoinUIStatus.UpdateBuy:			CoinUIStatusUpdateBuy();			break;	//購入更新中
			case eCoinUIStatus.TermBuy:				CoinUIStatusTermBuy();				break;	//購入終了
			case eCoinUIStatus.MsgFull:				CoinUIStatusMsgFull();				break;	//最大メッセージ
			case eCoinUIStatus.Close:				CoinUIStatusClose();				break;	//終了
			case eCoinUIStatus.Destroy:				CoinUIStatusDestroy();				break;	//破棄処理
			case eCoinUIStatus.Term:				CoinUIStatusTerm();					break;	//終了
		}
		ChangeNextStatus();
	}

	void CoinUIStatusInit()
	{
		// 物理ボタン登録
		InitPhysicalButtonManager();

		// ここで撮影モードの有効化をしている
		UnityEngine.Camera camera = App.cameraManager.GetActiveUnityCamera();
		// Enabled here with the active camera and disabled again in CoinUIStatusTerm.
		App.captureNGUI.Enable( camera, false );
	
		SetNextStatus(eCoinUIStatus.Load);
	}

	void CoinUIStatusLoad()
	{
		// Loading of the three windows starts here, and CoinUIStatusCreate polls until each has
		// finished.
		moneyWindow.Load();
		closeBtn.Load();
		colculatorWindow.Load();

		SetNextStatus(eCoinUIStatus.Create);
	}

	void CoinUIStatusCreate()
	{
		//誰かがまだ読み込み中なら以降の処理をまたないといけないので
		//SetNextStatus()もするな
		if( moneyWindow.IsLoaded == false ){
			// Returning without SetNextStatus keeps the status at Create, so this check repeats on
			// the next update.
			return;
		}

		if( closeBtn.IsLoaded == false ){
			return;
		}
		if( colculatorWindow.IsLoaded == false ){
			return;
		}

		//生成スタート
		if( mCreateStarted == false ){
			// Started once, because the flag stays set while later updates wait for
			// IsCreateWindow.
			moneyWindow.CreateStart();
			closeBtn.CreateStart();
			colculatorWindow.CreateStart();
			mCreateStarted = true;
		}

		//誰かがまだ生成中ならこの先にいってはならないので
		//SetNextStatus()するな
		if( moneyWindow.IsCreateWindow == false ){ return; }
		if( closeBtn.IsCreateWindow == false ){ return; }
		if( colculatorWindow.IsCreateWindow == false ){ return; }

		SetNextStatus(eCoinUIStatus.InitBegin);
	}

	void CoinUIStatusInitBegin()
	{
		moneyWindow.Open(0);
		moneyWindow.SetAutoFlg( false );

		//初期メッセージを読み込む
		mMsgNoList.Clear();
		// The list is emptied so each visit starts from one greeting entry. The controller's
		// StatusInit appends its own message after it.
		mMsgNoList.TrimExcess();
		mMsgNoList.Add( 12000 );
		// Tag 0 is set to the name of the first member in the party order.
		MessageWindowUtility.SetTagItem( 0, menu_mes.GetDQCharacterNameID( dq_main.SaveData.UserData.GetPartyOrder( 0 ) ) );
		
		//まだ入る余裕があるなら
		if( dq_main.SaveData.CasinoData.Coin < 99999999 ){
			// Below the cap the purchase flow goes ahead; this passes through UpdateBegin and
			// TermBegin, one update each.
			SetNextStatus(eCoinUIStatus.UpdateBegin);
		}else{
			// At the cap, the extra message is appended and the calculator is never started.
			mMsgNoList.Add( 12014 );
			mMsgNo = mMsgNoList.ToArray();
			SetNextStatus(eCoinUIStatus.MsgFull);
		}
	}

	void CoinUIStatusUpdateBegin()
	{
		SetNextStatus(eCoinUIStatus.TermBegin);
	}

	void CoinUIStatusTermBegin()
	{
		SetNextStatus(eCoinUIStatus.InitBuy);
	}

	void CoinUIStatusInitBuy()
	{
		// Resets the controller so every purchase visit starts from its greeting.
		ctrlColculator.Init();
		SetNextStatus(eCoinUIStatus.UpdateBuy);
	}

	void CoinUIStatusUpdateBuy()
	{
		//trueの時は計算機終了
		if( ctrlColculator.Update() == true ){
			// Update returns true only after the controller has passed through its End and Term
			// states.
			SetNextStatus(eCoinUIStatus.TermBuy);
		}
	}

	void CoinUIStatusTermBuy()
	{
		SetNextStatus(eCoinUIStatus.Close);
	}

	void CoinUIStatusMsgFull()
	{
		// Polled until the box finishes, then the screen closes.
		if( MessageWindowUtility.MessageBox( mMsgNo,false,MessageWindow.Style.MessageClick,
												MessageWindow.Style.None,MessageWindow.Position.Upper,false,true,true ) ){
			SetNextStatus(eCoinUIStatus.Close);
		}
	}

	void CoinUIStatusClose()
	{
		// The calculator is not closed here; the controller closes it before finishing. A
		// MessageBox path also arrives here straight from MsgFull.
		moneyWindow.Close(0);
		closeBtn.Close(0);

		MessageWindowUtility.Close( true );

		// 破棄開始
		SetNextStatus(eCoinUIStatus.Destroy);
	}

	/// <summary>
	/// Waits until no window is moving, destroys all three once, then waits until none still
	/// reports a built window.
	/// </summary>
	void CoinUIStatusDestroy()
	{

		//破棄が終わるまで先にいってはならない
		if( closeBtn.IsMove == true ){
			return;
		}
		if( moneyWindow.IsMove == true ){
			return;
		}
		if( colculatorWindow.IsMove == true ){
			return;
		}

		if( mDestroyStarted == false ){
			closeBtn.Destroy();
			moneyWindow.Destroy();
			colculatorWindow.Destroy();
			mDestroyStarted = true;
		}

		//破棄処理が終わるまで先にいってはならない
		if( closeBtn.IsCreateWindow == true ){ return; }
		if( moneyWindow.IsCreateWindow == true ){ return; }
		if( colculatorWindow.IsCreateWindow == true ){ return; }

		SetNextStatus(eCoinUIStatus.Term);
	}

	void CoinUIStatusTerm()
	{
		//ここまでくればUIの構築が済んでいるのでフィールドGUIを有効にします
		FieldGUIManager.Get().RestoreRequest( FieldGUIManager.HideRequestPatturn.HideAll );
		//」発言ウインドウ(滑らかウインドウ)は個別に対処します
		FieldGUIManager.Get().HideRequest( FieldGUIManager.HideRequestPatturn.Talk );

		// The steps that follow still run in this call after the destroy request.
		NGUITools.Destroy(this.gameObject);	// 自分を破棄

		// 6_撮影する?のデバッグ設定無効化
		App.captureNGUI.Disable();

		//店開き
		TalkMsgManager.Exit();

		// 物理ボタン解除
		TermPhysicalButtonManager();

	}


	/// <summary>
	/// The physical back button only writes a log line here.
	/// </summary>
	public void OnClickPhysicalBackButton()
	{
		UIDebug.Log("Press Physical BackButton.");
	}

	/// <summary>
	/// 終了問合せ
	/// </summary>
	/// <returns><c>true</c>, if open quit dialog was caned, <c>false</c> otherwise.</returns>
	public bool CanOpenQuitDialog()
	{
		//クローズ選択可能状態ならばクローズ可
		bool retVal = true;

		//クローズボタンが表示中、または動作中の時は不可
		if( closeBtn.IsOpen || closeBtn.IsMove ){
			// Quitting is refused while the close button is open or animating.
			return false;
		}
		//計算機も復数回の購入が可能なので個別判定が必要
		if( currentStatus == eCoinUIStatus.UpdateBuy && ctrlColculator.CanOpenQuitDialog() == false ){
			// Inside the purchase flow, the controller decides, because only its message-box
			// states allow quitting.
			return false;
		}

		//終了処理以降なら操作したくない
		if( currentStatus >= eCoinUIStatus.Close ){
			// Close and every status declared after it in eCoinUIStatus count as already closing.
			return false;
		}
		return retVal;
	}


	///////////////////////////////////////////////////////////////////////////
	// 物理ボタン操作管理
	///////////////////////////////////////////////////////////////////////////
	//
	// 物理ボタン登録
	void InitPhysicalButtonManager()
	{
		// Pushed in CoinUIStatusInit and popped in CoinUIStatusTerm, so the two calls stay paired.
		UICamera.PushInterface( this );
	}
	
	// 物理ボタン削除
	void TermPhysicalButtonManager()
	{
		UICamera.PopInterface( this );
	}
}
