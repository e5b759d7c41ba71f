/*
 * Turns digit button presses into a coin amount to buy and its cost, and shows the buttons' state.
 * Button callbacks are bound by method name in PostCreate, and each digit is appended through
 * SetNumDispCoinBuy. Every value change goes through SetDispCoinBuy, which sets the cost at 20
 * gold per coin, writes both labels and calls GoldCheckUpdate to re-enable buttons and reset
 * pressBtn. Clear and Fix do not change the value themselves: they only set pressBtn, which
 * CtrlCoinColculator polls and then acts on. The coins held and the party money are read once, in
 * Awake.
 */
using UnityEngine;


public class iCoinColculatorWindow : ShopDelayWindow {
	////////////////////////////////////////////////////////////////////////////////////
	enum eChild {
		CoinNow					,	// 現在のコイン子
		PayMoney				,	// 必要ゴールドの子
		CoinBuy					,	// 得るコインの子
	}
	enum eChildClearMaxText
	{
		Clear					,	// クリアテキスト
		Max						,	// 最大値テキスト
	}

	enum eChildGoldText
	{
		GoldPoint				,	// 所持ゴールドのテキスト
		Label1					,	// カジノコインのラベル
		Label2					,	// 必要ゴールドのラベル
	}

	/// <summary>
	/// The order of these values indexes setInvokeList, and GoldCheckUpdate loops from btn_0 to
	/// btn_9, so the digit entries must stay contiguous and ascending.
	/// </summary>
	enum eInvoke {
		BackBtn					,	// バックスペースボタン
		ClearBtn				,	// クリアボタン
		btn_0					,	// ０ボタン
		btn_1					,	// １ボタン
		btn_2					,	// ２ボタン
		btn_3					,	// ３ボタン
		btn_4					,	// ４ボタン
		btn_5					,	// ５ボタン
		btn_6					,	// ６ボタン
		btn_7					,	// ７ボタン
		btn_8					,	// ８ボタン
		btn_9					,	// ９ボタン
		MaxBtn					,	// 最大値ボタン
		FixBtn					,	// 購入ボタン
	}
	enum eText {
		FixBtn					,	// 購入文字
	}
	enum eSpecialTween {
		CalculatorCoin,				// 計算機のコイン加算
	}
	////////////////////////////////////////////////////////////////////////////////////

	//カジノ内コイン最大値
	const int CASINO_COIN_MAX = 99999999;

	//押されたボタン
	private eCoinColculatorPressBtn pressBtn;

	/// <summary>
	/// Both snapshots are assigned only in Awake. They bound the Max button and the Fix/over-limit
	/// checks for the whole life of the window.
	/// </summary>
	private int mCarryMoney;			//現在の所持金
	private int mDispCoinNow;			//カジノコイン所持金

	/// <summary>
	/// The two values always change together in SetDispCoinBuy, where mDispPayMoney is mDispCoinBuy
	/// * 20.
	/// </summary>
	private int mDispCoinBuy;			//購入するコイン
	private int mDispPayMoney;			//必要ゴールド

	public iCoinColculatorWindow(){
	}

	protected override void Awake(){
		mDispCoinNow = dq_main.SaveData.CasinoData.Coin;
		mCarryMoney = user_param.GetPartyMoney();
		base.Awake();
	}

	/// <summary>
	/// Each button is bound to a public method of this class by its name as a string. Renaming a
	/// Press method means updating its string here too.
	/// </summary>
	protected override void PostCreate(){

		//各ボタン情報操作コンポーネントへのコールバック関数を設定

		//バックスペース
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)eInvoke.BackBtn],this, "PressBackBtn", 0f );
		//クリア
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)eInvoke.ClearBtn],this, "PressClearBtn", 0f );
		//0
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)eInvoke.btn_0],this, "Press0Btn", 0f );
		//1
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)eInvoke.btn_1],this, "Press1Btn", 0f );
		//2
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)eInvoke.btn_2],this, "Press2Btn", 0f );
		//3
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)eInvoke.btn_3],this, "Press3Btn", 0f );
		//4
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)eInvoke.btn_4],this, "Press4Btn", 0f );
		//5
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)eInvoke.btn_5],this, "Press5Btn", 0f );
		//6
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)eInvoke.btn_6],this, "Press6Btn", 0f );
		//7
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)eInvoke.btn_7],this, "Press7Btn", 0f );
		//8
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)eInvoke.btn_8],this, "Press8Btn", 0f );
		//9
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)eInvoke.btn_9],this, "Press9Btn", 0f );
		//最大値
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)eInvoke.MaxBtn],this, "PressMaxBtn", 0f );
		//購入 決定
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)eInvoke.FixBtn],this, "PressFixBtn", 0f );
	}

	//前処理後のテキストに表示文字列セットされる前コールバック
	protected override void BeforeSetLabelTextAuto(){
		// 現在の所持コインの更新
		//全体エラーが出るためフラグで黙認
		SetTagValue( GetPrefabChildTextLabel( (int)eChild.CoinNow,0 ),0,mDispCoinNow,/*flg=*/false );
	}

	/// <summary>
	/// コインウインドウの初期化
	/// </summary>
	public override void Init(){
		// Runs each time the controller reopens the calculator, so the button enablement matches
		// the current amount before it is shown.
		GoldCheckUpdate();

		// Only the two listed language codes play the coin tween. Every other language skips it.
		switch( lang_func.GetLanguageCode() ){
		case eDQ_LANG_CODE.LANG_KAN:
		case eDQ_LANG_CODE.LANG_HAN:
			windowPrefabTag.tweenSpecialPlayList[(int)eSpecialTween.CalculatorCoin].PlayForward();
			break;
		}
	}

	/// <summary>
	/// コインウインドウを開く
	/// </summary>
	/// <returns>The open.</returns>
	public bool Open(){
		// Clears any Clear or Fix press left from the last session, so the controller does not act
		// on it right after reopening.
		pressBtn = eCoinColculatorPressBtn.None;
		if( base.Open(0) ){
			return true;
		}else{
			return false;
		}
	}

	/// <summary>
	/// コインウインドウを閉じる
	/// </summary>
	/// <returns>The close.</returns>
	public bool Close(){
		// Resets the press here too, so a Fix that led to closing is not seen again.
		pressBtn = eCoinColculatorPressBtn.None;
		return base.Close(0);
	}

	/// <summary>
	/// ０ボタンを処理
	/// </summary>
	public void Press0Btn(){
		SetNumDispCoinBuy( 0 );
	}

	/// <summary>
	/// １ボタンを処理
	/// </summary>
	public void Press1Btn(){
		SetNumDispCoinBuy( 1 );
	}

	/// <summary>
	/// ２ボタンを処理
	/// </summary>
	public void Press2Btn(){
		SetNumDispCoinBuy( 2 );
	}

	/// <summary>
	/// ３ボタンを処理
	/// </summary>
	public void Press3Btn(){
		SetNumDispCoinBuy( 3 );
	}

	/// <summary>
	/// ４ボタンを処理
	/// </summary>
	public void Press4Btn(){
		SetNumDispCoinBuy( 4 );
	}

	/// <summary>
	/// ５ボタンを処理
	/// </summary>
	public void Press5Btn(){
		SetNumDispCoinBuy( 5 );
	}

	/// <summary>
	/// ６ボタンを処理
	/// </summary>
	public void Press6Btn(){
		SetNumDispCoinBuy( 6 );
	}

	/// <summary>
	/// ７ボタンを処理
	/// </summary>
	public void Press7Btn(){
		SetNumDispCoinBuy( 7 );
	}

	/// <summary>
	/// ８ボタンを処理
	/// </summary>
	public void Press8Btn(){
		SetNumDispCoinBuy( 8 );
	}

	/// <summary>
	/// ９ボタンを処理
	/// </summary>
	public void Press9Btn(){
		SetNumDispCoinBuy( 9 );
	}

	/// <summary>
	/// 購入コイン数の末端文字を消去
	/// </summary>
	public void PressBackBtn(){
		// Integer division drops the last digit: 123 becomes 12, 7 becomes 0, and 0 stays 0.
		SetDispCoinBuy( mDispCoinBuy / 10 );
	}

	/// <summary>
	/// 購入コイン数をクリア
	/// </summary>
	public void PressClearBtn(){
		// Only flags the press. The controller answers with SetDispCoinBuy(0), whose
		// GoldCheckUpdate puts pressBtn back to None.
		pressBtn = eCoinColculatorPressBtn.Clear;
	}

	/// <summary>
	/// 最大値
	/// </summary>
	public void PressMaxBtn(){

		// This is the most coins the snapshot money can pay for. For example, 1005 gold gives 1005
		// / 20 = 50 coins, which cost 1000 gold. It is not capped by the coin maximum; that is
		// checked through IsOverCoin when Fix is pressed.
		SetDispCoinBuy( mCarryMoney / 20 );

	}


	/// <summary>
	/// 購入
	/// </summary>
	public void PressFixBtn(){
		// Read by the controller's UpdateMain, which then moves on to the confirm or cancel path.
		pressBtn = eCoinColculatorPressBtn.Fix;
	}

	/// <summary>
	/// 押されたボタン情報
	/// </summary>
	/// <value>The press button.</value>
	public eCoinColculatorPressBtn PressBtn{
		get{
			return pressBtn;
		}
	}

	/// <summary>
	/// 表示コイン枚数取得
	/// </summary>
	/// <returns>The disp coin buy.</returns>
	public int GetDispCoinBuy(){
		return mDispCoinBuy;
	}

	/// <summary>
	/// 表示必要ゴールド取得
	/// </summary>
	/// <returns>The disp pay money.</returns>
	public int GetDispPayMoney(){
		return mDispPayMoney;
	}

	/// <summary>
	/// 表示コイン枚数代入
	/// </summary>
	/// <param name="value">Value.</param>
	public void  SetDispCoinBuy( int value ){

		// A negative value is clamped to 0, so the amount and its cost never go below zero.
		mDispCoinBuy = value;
		if( mDispCoinBuy < 0 ){
			mDispCoinBuy = 0;
		}

		// 購入コイン数に対して、１コインで２０ゴールドの計算
		mDispPayMoney = mDispCoinBuy * 20;
		// Tag slots 1 and 2 fill the cost label and the coin-amount label.
		SetTagValue( GetPrefabChildTextLabel( (int)eChild.PayMoney,0 ),	1,mDispPayMoney,true );
		SetTagValue( GetPrefabChildTextLabel( (int)eChild.CoinBuy,0 ),	2,mDispCoinBuy,true );

		// Refreshes the button states for the new amount and clears pressBtn.
		GoldCheckUpdate();
	}
	
	/// <summary>
	/// 表示コイン枚数の末端にプラス
	/// </summary>
	/// <param name="num">Num.</param>
	public void  SetNumDispCoinBuy( int num ){
		// A digit is appended only while the value is at most 9999999, so the result stays at 8
		// digits. For example, 9999999 * 10 + 9 = 99999999 is accepted, while 10000000 refuses any
		// further digit.
		if( mDispCoinBuy <= (CASINO_COIN_MAX/10) ){
			SetDispCoinBuy( mDispCoinBuy*10 + num );
		}
	}

	//最大所持数がオーバーしているかどうか
	public bool IsOverCoin(){
		bool retVal = false;
		// The typed amount is tested against room left in the held coins. For example, 99999990
		// held plus 20 bought exceeds 99999999, so this returns true.
		if( mDispCoinBuy + mDispCoinNow > CASINO_COIN_MAX ){
			retVal = true;
		}
		return retVal;
	}


	/// <summary>
	/// 目的のPrefabの子テキストラベルを取得
	/// </summary>
	/// <returns>The prefab child text label.</returns>
	/// <param name="child_lno">Child lno.</param>
	private UILabel GetPrefabChildTextLabel( int child_lno, int text_lno )
	{
		// The first index picks the prefab child (see eChild) and the second picks the label
		// within that child.
		return windowPrefabTag.prefabChildList[ child_lno ].textList[ text_lno ];
	}

	/// <summary>
	/// 各種ゴールド消費チェック
	/// </summary>
	private void GoldCheckUpdate()
	{
		// Clear and Back are enabled only when something has been typed. Fix is enabled only when
		// IsFixOn allows it.
		bool isMin = IsMinusOn();
		bool isFix = IsFixOn();

		//引くボタン
		EnableObject( GetInvoke((int)eInvoke.ClearBtn).gameObject, isMin, null );
		EnableObject( GetInvoke((int)eInvoke.BackBtn).gameObject, isMin, null );

		//購入ボタン
		EnableObject( GetInvoke((int)eInvoke.FixBtn).gameObject, isFix, null );

		//０　〜　９のボタンの決定音変更
		UIButtonSound zero;
		// Once no more digits can be appended, the digit buttons stay pressable but play the error
		// sound instead of the decide sound.
		SystemSeCall.SystemSeId id = IsNumOn()?SystemSeCall.SystemSeId.DESIGN1_DECIDE1:SystemSeCall.SystemSeId.SYSTEM_ERROR;
		for( int i =(int)eInvoke.btn_0; i <=(int)eInvoke.btn_9; i ++ ){
			zero = windowPrefabTag.setInvokeList[i].gameObject.GetComponent<UIButtonSound>();
			zero.seId = id;
		}

		// Every value change ends with pressBtn set to None, so a Clear press is answered only
		// once.
		pressBtn = eCoinColculatorPressBtn.None;
	}

	//ボタンの状態チェック
	bool IsMinusOn(){
		// True when the amount is above zero, which is when Clear and Back have something to
		// remove.
		bool retVal = false;

		// 表示数値は０以下にはならない
		if( mDispCoinBuy > 0 ){
			retVal = true;
		}
	
		return retVal;
	}

	//ボタンの状態チェック
	bool IsFixOn(){
		// True when the amount is within the coin maximum and its cost fits in the money snapshot.
		// For example, with 100 gold, 5 coins cost 100 and pass, while 6 coins cost 120 and fail.
		// Zero also passes; the controller handles a zero Fix as a cancel.
		bool retVal = false;

		//最大数に達していなければ
		if( mDispCoinBuy <= CASINO_COIN_MAX ){
			//所持ゴールド内なら
			if( mDispCoinBuy*20 <= mCarryMoney ){
				retVal = true;
			}
		}

		return retVal;
	}
	
	public bool IsNumOn(){
		// Uses the same threshold as SetNumDispCoinBuy, so the error sound starts exactly when
		// digits stop being appended.
		if( mDispCoinBuy <= (CASINO_COIN_MAX/10) ){
			return true;
		}else{
			return false;
		}
	}


}
