//スロット　カジノコイン計算機能付
public class CtrlCoinColculator{

	//メインステート
	enum eColculatorStatus{
		Init,				//初期化処理
		Start,
		InitMain,
		UpdateMain,
		TermMain,
		SetConfirm,
		ConfirmMessage,
		CancelMessage,
		InitOk,
		UpdateOk,
		TermOk,
		End,
		Term,

	}
	//確認内容
	enum eConfirmMode{
		Normal,				//コイン数指定
		Limit,				//最大数指定
	}

	/// <summary>
	/// Update dispatches on mStatus. mNextStatus holds where to go after TermMain has closed the
	/// calculator.
	/// </summary>
	private eColculatorStatus mStatus;		//メインステート
	private eColculatorStatus mNextStatus;	//次のメインステート

	private iCoinUI piCoinUI;				//コインウインドウ全体の参照

	/// <summary>
	/// These three are set in StatusSetConfirm and are applied to the save data only in
	/// StatusInitOk, after the player confirms.
	/// </summary>
	private eConfirmMode mConfirmMode;		//確認内容
	private int mConfirmCoinBuy;			//確認コイン数
	private int mConfirmPayMoney;			//必要ゴールド数

	/// <summary>
	/// All windows and the shared message-number array are reached through this reference.
	/// </summary>
	public CtrlCoinColculator( iCoinUI icoinUI ){
		piCoinUI = icoinUI;
	}


	//初期化処理
	public void Init(){
		// Restarts the flow from the greeting. iCoinUI calls this at InitBuy, before it polls
		// Update.
		mStatus = eColculatorStatus.Init;
	}

	//管理更新
	public bool Update(){
		// Handlers run back to back within one call while they return true. Returning false waits
		// for the next call. For example, Init runs straight into Start, and End runs straight
		// into Term in the same call, making Update return true.
		bool loopFlag = true;
		bool retVal = false;
		while( loopFlag ){
			switch( mStatus ){
			case eColculatorStatus.Init:
				loopFlag = StatusInit();
				break;
			case eColculatorStatus.Start:
				loopFlag = StatusStart();
				break;
			case eColculatorStatus.InitMain:
				loopFlag = StatusInitMain();
				break;
			case eColculatorStatus.UpdateMain:
				loopFlag = StatusUpdateMain();
				break;
			case eColculatorStatus.TermMain:
				loopFlag = StatusTermMain();
				break;
			case eColculatorStatus.SetConfirm:
				loopFlag = StatusSetConfirm();
				break;
			case eColculatorStatus.ConfirmMessage:
				loopFlag = StatusConfirmMessage();
				break;
			case eColculatorStatus.CancelMessage:
				loopFlag = StatusCancelMessage();
				break;
			case eColculatorStatus.InitOk:
				loopFlag = StatusInitOk();
				break;
			case eColculatorStatus.UpdateOk:
				loopFlag = StatusUpdateOk();
				break;
			case eColculatorStatus.TermOk:
				loopFlag = StatusTermOk();
				break;
			case eColculatorStatus.End:
				loopFlag = StatusEnd();
				break;
			case eColculatorStatus.Term:
				StatusTerm();
				retVal = true;
				loopFlag = false;
				break;
			}
		}
		return retVal;
	}

	//問い合わせ
	public bool CanOpenQuitDialog(){
		//開始時
		if( mStatus == eColculatorStatus.Start ){
			// True only in the four states that are waiting on a message box. iCoinUI asks this
			// only while its own status is UpdateBuy.
			return true;
		}
		//確認メッセージ時
		if( mStatus == eColculatorStatus.ConfirmMessage ){
			return true;
		}
		//クローズメッセージ時
		if( mStatus == eColculatorStatus.CancelMessage ){
			return true;
		}
		//購入成功メッセージ時
		if( mStatus == eColculatorStatus.UpdateOk ){
			return true;
		}
		return false;
	}

	//実体

	//初期化
	bool StatusInit(){
		// Appends to the list iCoinUI filled in InitBegin, so the opening box shows the earlier
		// message followed by this one. Tag 0 is the coins held and tag 1 is the price of 20.
		piCoinUI.mMsgNoList.Add( 12001 );
		MessageWindowUtility.SetTagValue( 0,dq_main.SaveData.CasinoData.Coin );
		MessageWindowUtility.SetTagValue( 1,20 );
		// Snapshots the list as the array that StatusStart passes to MessageBox.
		piCoinUI.mMsgNo = piCoinUI.mMsgNoList.ToArray();
		mStatus = eColculatorStatus.Start;
		return true;
	}

	//開始
	bool StatusStart(){
		// MessageBox returns true once the box is finished. Until then the state stays at Start
		// and is polled again.
		if( MessageWindowUtility.MessageBox( piCoinUI.mMsgNo,false,MessageWindow.Style.MessageClick,
			MessageWindow.Style.None,MessageWindow.Position.Upper,false,true,true ) ){
			mStatus = eColculatorStatus.InitMain;
		}
		return false;
	}

	//計算機初期化
	bool StatusInitMain(){
		// InitMain is also the return point after a declined confirmation, so these windows are
		// opened again each time.
		piCoinUI.moneyWindow.Open( 0 );
		piCoinUI.closeBtn.Open( 0 );
		piCoinUI.colculatorWindow.Init();
		piCoinUI.colculatorWindow.Open();
		mStatus = eColculatorStatus.UpdateMain;
		return false;
	}

	//計算機更新
	bool StatusUpdateMain(){
		//閉じる
		if( piCoinUI.closeBtn.PressBtn == nameShop.ePressCmnBtn.Close ){
			// Checked before the calculator buttons, so a close press in the same frame wins over
			// Clear or Fix.
			mNextStatus = eColculatorStatus.CancelMessage;
			mStatus = eColculatorStatus.TermMain;
		}else
		if( piCoinUI.colculatorWindow.PressBtn ==eCoinColculatorPressBtn.Clear ){
			//数値クリア
			piCoinUI.colculatorWindow.SetDispCoinBuy( 0 );

		}else
		if( piCoinUI.colculatorWindow.PressBtn ==eCoinColculatorPressBtn.Fix ){
			//購入
			//所持コイン最大数チェック
			if( piCoinUI.colculatorWindow.IsOverCoin() == true ){
				// Over the limit, the offer becomes the remaining room instead of the typed
				// amount. For example, with 99999990 held and 50 typed, the offer is 9 coins.
				mConfirmMode = eConfirmMode.Limit;
				mNextStatus = eColculatorStatus.SetConfirm;
			}else
			if( piCoinUI.colculatorWindow.GetDispCoinBuy() > 0 ){
				mConfirmMode = eConfirmMode.Normal;
				mNextStatus = eColculatorStatus.SetConfirm;
			}else{
				//0枚だったら購入せずに終了
				mNextStatus = eColculatorStatus.CancelMessage;
			}
			// Every Fix outcome goes through TermMain so the calculator is closed before any
			// message appears.
			mStatus = eColculatorStatus.TermMain;

		}
		return false;
	}

	//計算機終了
	bool StatusTermMain(){
		// The money window stays open. Only the calculator and the close button close before
		// jumping to mNextStatus.
		piCoinUI.colculatorWindow.Close();
		piCoinUI.closeBtn.Close(0);
		mStatus = mNextStatus;
		return false;
	}

	//決定メッセージセット
	bool StatusSetConfirm(){

	//メッセージセット
		piCoinUI.mMsgNo = new int[1];
		// The message array is replaced with a single entry; InitOk and CancelMessage later
		// overwrite that same slot.
		switch( mConfirmMode ){
		case eConfirmMode.Normal:
			mConfirmCoinBuy = piCoinUI.colculatorWindow.GetDispCoinBuy();
			mConfirmPayMoney = piCoinUI.colculatorWindow.GetDispPayMoney();
			piCoinUI.mMsgNo[0] = 12010;
			break;
		case eConfirmMode.Limit:
			mConfirmCoinBuy = GetSpaceCoin();
			// Pricing is at 20 gold per coin. For example, 9 coins of room cost 180 gold.
			mConfirmPayMoney = mConfirmCoinBuy*20;
			piCoinUI.mMsgNo[0] = 12020;
			break;
		}
		// The message tags receive the amounts actually offered, which in Limit mode differ from
		// the typed amount.
		MessageWindowUtility.SetTagValue( 0,mConfirmCoinBuy );
		MessageWindowUtility.SetTagValue( 1,mConfirmPayMoney );
		mStatus = eColculatorStatus.ConfirmMessage;
		return false;
	}

	//確認メッセージ
	bool StatusConfirmMessage(){
		if( MessageWindowUtility.MessageBox( piCoinUI.mMsgNo,false,MessageWindow.Style.MessageClick,
			MessageWindow.Style.MessageWithSelect2,MessageWindow.Position.Upper,false,true,true ) ){
			// A No answer clears the typed amount and reopens the calculator through InitMain.
			if( MessageWindowUtility.GetMessageBoxResult() == MessageWindowUtility.InputResult.Yes ){
				mStatus = eColculatorStatus.InitOk;
			}else{
				piCoinUI.colculatorWindow.SetDispCoinBuy( 0 );
				mStatus = eColculatorStatus.InitMain;
			}
		}
		return false;
	}

	//購入コイン加算
	bool StatusInitOk(){
		// This is the only place the save data changes. It adds the confirmed coins, subtracts the
		// confirmed gold, then refreshes the money display.
		dq_main.SaveData.CasinoData.Coin += mConfirmCoinBuy;
		dq_main.SaveData.UserData.Money -= mConfirmPayMoney;
		piCoinUI.moneyWindow.SetDispMoney();
		// Reuses the one-entry array created in StatusSetConfirm.
		piCoinUI.mMsgNo[0] = 12005;

		mStatus = eColculatorStatus.UpdateOk;
		return false;
	}
	//加算完了メッセージ
	bool StatusUpdateOk(){
		if( MessageWindowUtility.MessageBox( piCoinUI.mMsgNo[0],false,MessageWindow.Style.MessageClick,
			MessageWindow.Style.None,MessageWindow.Position.Upper,false,true,true ) ){
			mStatus = eColculatorStatus.TermOk;
		}
		return false;
	}
	//終了
	bool StatusTermOk(){
		// Moves straight on to End on the next call.
		mStatus = eColculatorStatus.End;
		return false;
	}

	//クローズメッセージ
	bool StatusCancelMessage(){
		// The array was already created in StatusInit or StatusSetConfirm, so slot 0 exists here.
		piCoinUI.mMsgNo[0] = 12002;
		if( MessageWindowUtility.MessageBox( piCoinUI.mMsgNo[0],false,MessageWindow.Style.MessageClick,
			MessageWindow.Style.None,MessageWindow.Position.Upper,false,true,true ) ){
			mStatus = eColculatorStatus.End;
		}
		return false;
	}


	//終了処理
	bool StatusEnd(){
		// Returns true so Term runs within this same Update call and Update reports completion.
		piCoinUI.colculatorWindow.Close();
		mStatus = eColculatorStatus.Term;
		return true;
	}

	bool StatusTerm(){
		return false;
	}

	//内部終了
	public void Term(){
	}

	//カジノコインの最大所持数までの残り枚数
	int GetSpaceCoin(){
		int spaceCoin =0;

		// Room left below the 99999999 cap. For example, holding 99999000 leaves 999.
		spaceCoin = 99999999 - dq_main.SaveData.CasinoData.Coin;
		return spaceCoin;
	}

}
