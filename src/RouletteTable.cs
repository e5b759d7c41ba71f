/*
 * Runs the roulette betting table as a per-frame state machine: Update moves _state through
 * waiting for setup, inviting a bet, placing and editing chips, confirming the spin and paying out
 * after the wheel. Button handlers switch between BEGIN, PLACINGBET (choosing a table spot) and
 * SET_BETCOIN (adjusting the chip amount). Meanwhile total_bet, current_bet_value and
 * display_coins track the pending bet against CasinoCommon.Coin and rewrite their labels on every
 * assignment. Among the shown code, only EnterButton takes coins out of CasinoCommon.Coin;
 * CollectCoins, DeleteBetButton and a win put them back. Setup registers the table with UICamera
 * for physical button callbacks, and CloseRoulette removes it again.
 */
using UnityEngine;
using System;

/// <summary>
/// The two physical-button interfaces are implemented at the end of the class, so the back key
/// either steps out of bet editing or closes the table.
/// </summary>
public class RouletteTable : MonoBehaviour, IControlPhysicalButton , IPhysicalBackButton
{
	/// <summary>
	/// PLACINGBET, SET_BETCOIN, START_ANIMATION, SPINNINGWHEEL and CLOSE have no per-frame work in
	/// Update; they change only when a method such as a button handler calls SetState.
	/// </summary>
	public enum State
	{
		PREPARE,
		PLEASE_BET,
		BEGIN,
		NOT_HAVE_ENOUGH_COIN,
		PLACINGBET,
		SET_BETCOIN,
		START_MESSAGE,
		START_ANIMATION,
		SPINNINGWHEEL,
		SHOWINGNUMBER,
		COIN_MAXOVER,
		CLOSE,
	}

	/// <summary>
	/// Indices into the bet coin window's PrefabChildTag.otherGameObjectList;
	/// SetBetCoinWindowActive uses only Win012.
	/// </summary>
	private enum BetCoinWindow_ListIndex
	{
		OtherGameObject_CoinSet,
		OtherGameObject_Win012,
	}

	private const int PLAYABLE_COIN_MIN = 1;
	/// <summary>
	/// Limits for one token: MinusButton and PlusButton move by BET_STEP and clamp the amount to
	/// 1..500.
	/// </summary>
	private const int BET_MIN = 1;
	private const int BET_MAX = 500;
	private const int BET_STEP = 1;

	private State _state;
	/// <summary>
	/// Counts Update calls since the last SetState; SHOWINGNUMBER uses 0 for its one-time setup and
	/// the running count to blink the win marker.
	/// </summary>
	private int _state_frame = 0;

	public Camera _tableCamera;

	public Roulette _roulette;
	public RouletteMessageWindow _messageWindow;
	public RouletteMachine _machine;
	public RouletteWheel _wheel;
	public BetManager _betManager;
	public BetCoverage _betCoverage;
	public CoinSet _coinSet;

	public GameObject _betWindow;
	public GameObject _betCoinWindow;

	public GameObject _betMinusBtn;
	public GameObject _betPlusBtn;
	public GameObject _buttonPlaceBet;

	public GameObject _deleteBetToken;
	public GameObject _closeBtn;
	public GameObject _startBtn;
	public GameObject _betBtn;
	public GameObject _resetBtn;
	public UILabel _totalBetLabel;
	public UILabel _magnitudeLabel;
	public UILabel _coinLabel;
	public UILabel _currentBetLabel;
	public UILabel _guideLabel;

	/// <summary>
	/// Token picked through DispDeleteBetButton; it stays set until DeleteBetButton or
	/// CancelDeleteBetButton clears it.
	/// </summary>
	BetToken _currentBetToken;
	private ButtonUtility _startBtnUtil;
	private ColorChanger _startBtnColorChanger;
	private ButtonUtility _resetBtnUtil;
	private ColorChanger _resetBtnColorChanger;
	private ButtonUtility _betBtnUtil;
	private ColorChanger _betBtnColorChanger;
	private ButtonUtility _betMinusBtnUtil;
	private ColorChanger _betMinusBtnColorChanger;
	private ButtonUtility _betPlusBtnUtil;
	private ColorChanger _betPlusBtnColorChanger;

	/// <summary>
	/// Realtime at which SHOWINGNUMBER began; _ShowingNumberStep is 0 while waiting to pay out, 1
	/// while counting coins and 2 once the result is closed.
	/// </summary>
	private float _time;
	private int _ShowingNumberStep;

	public static RouletteTable Instance { get; private set; }

	LabelMsgDictionary _labelMsgDic = new LabelMsgDictionary();

	private int _total_bet;
	/// <summary>
	/// Sum of all coins on the table this round, including the unconfirmed amount being edited in
	/// SET_BETCOIN, because AddBet adds to it directly.
	/// </summary>
	private int total_bet { get { return _total_bet; } set { _total_bet = value; _totalBetLabel.text = total_bet.ToString(); } }
	private int _current_bet_value;
	/// <summary>
	/// Amount of the token being edited; BetButton and BackToBet zero it so the next AddBet starts
	/// from nothing.
	/// </summary>
	public int current_bet_value { get { return _current_bet_value; } private set { _current_bet_value = value; _currentBetLabel.text = current_bet_value.ToString(); } }

	private int _beforeBetValue;

	/// <summary>
	/// Last confirmed token amount, used by PlaceBetButton as the default for a new spot.
	/// </summary>
	private int beforeBetValue { get { return _beforeBetValue; } set { _beforeBetValue = value; } }
	/// <summary>
	/// Value the token at the marker had when editing began, or 0 for an empty spot;
	/// current_bet_value minus this is what confirming the edit takes from Coin.
	/// </summary>
	private int _betTokenValueSave;

	private int _magunitude;
	public int magunitude
	{
		get { return _magunitude; }
		set { _magunitude = value; _magnitudeLabel.text = magunitude.ToString(); }
	}
	private int _display_coins;

	/// <summary>
	/// Shown coin count, which can differ from CasinoCommon.Coin: while editing it already excludes
	/// unconfirmed additions, and after a win it steps toward Coin one per frame.
	/// </summary>
	private int display_coins { get { return _display_coins; } set { _display_coins = value; _coinLabel.text = display_coins.ToString(); } }

	private int _winning_number;

	/// <summary>
	/// Where the place-bet button stood before SetButtonPlaceBetDisp(false) moved it off screen.
	/// </summary>
	private Vector3 _buttonPlaceBetPosStore = new Vector3();

	/// <summary>
	/// Index into _betCoverage.tableRects and the number checked by TestBestsForWin; this class
	/// never assigns it.
	/// </summary>
	public int winning_number
	{
		get { return _winning_number; }
		set { _winning_number = value; }
	}

	/// <summary>
	/// Toggles the table camera; on activation Reset re-lays out the buttons and resyncs
	/// display_coins with Coin, which may have changed while the wheel was shown.
	/// </summary>
	public void SetActive(bool _Active)
	{
		_tableCamera.gameObject.SetActive(_Active);
		if (_Active)
		{
			Reset();
		}
	}

	private void UpdateBetButtonsEnabled()
	{
		// Extra coins this edit would take: for example, an existing token of 10 raised to 15
		// gives 5, so with Coin at 5 the plus button is disabled.
		int _sum = current_bet_value - _betTokenValueSave;

		//-Set available BetMinusBtn , BetPlus Btn
		//-Set Color of ColorChanger
		if (current_bet_value <= BET_MIN)
		{
			_betMinusBtnUtil.SetEnable(false , _betMinusBtnColorChanger);
		}
		else
		{
			_betMinusBtnUtil.SetEnable(true, _betMinusBtnColorChanger);
		}

		if (current_bet_value >= BET_MAX || _sum >= CasinoCommon.Coin)
		{
			_betPlusBtnUtil.SetEnable(false, _betPlusBtnColorChanger);
		}
		else
		{
			_betPlusBtnUtil.SetEnable(true , _betPlusBtnColorChanger);
		}
	}

	/// <summary>
	/// Each SetState restarts _state_frame at 0; because Update increments it after its switch, a
	/// change made inside Update is seen as 1 on the next frame.
	/// </summary>
	public void SetState(State _State)
	{
		_state = _State;
		_state_frame = 0;
	}

	public bool IsWaiting()
	{
		return _state == State.PREPARE;
	}

	public bool CanCollectBetCoin() {
		return _state == State.BEGIN;
	}

	/// <summary>
	/// StartWheel and FinishWheel swap views: hiding the table camera while the wheel shows, and
	/// back again.
	/// </summary>
	public void StartWheel()
	{
		SetActive(false);
		_wheel.SetActive(true);
	}

	public void FinishWheel()
	{
		SetActive(true);
		_wheel.SetActive(false);
	}

	/// <summary>
	/// Moves the delete button next to the chosen token and blocks start and reset until
	/// ReturnFromDeleteBetButton restores them.
	/// </summary>
	public void DispDeleteBetButton(BetToken betToken , Vector3 pos)
	{
		_currentBetToken = betToken;
		_deleteBetToken.transform.position = pos;

		_startBtnUtil.SetEnable(false , _startBtnColorChanger);
		_resetBtnUtil.SetEnable(false , _resetBtnColorChanger);
	}

	private void SetCloseBtnActivate(bool active) {
		_closeBtn.SetActive(active);
	}

	private enum GuideLabelType {
		None,
		Bet,
		CancelBet,
		SelectBetCoin,
	}
	private void SetGuideLabel(GuideLabelType type) {
		// Text ids are looked up through CasinoCommon.GetText; an unlisted type asserts and leaves
		// the label unchanged.
		switch( type ) {
		case GuideLabelType.None:			_guideLabel.text = string.Empty;		break;
		case GuideLabelType.Bet:			_guideLabel.text = CasinoCommon.GetText(63808);	break;
		case GuideLabelType.CancelBet:		_guideLabel.text = CasinoCommon.GetText(63814);	break;
		case GuideLabelType.SelectBetCoin:	_guideLabel.text = CasinoCommon.GetText(63820);	break;
		default:							Debug.AssertMsg(false , "invalid type: " + type);	break;
		}
	}

	//----------

	private void SetButtonPlaceBetDisp( bool disp ) {
		// Hiding moves the button far off screen after saving its position, and showing puts it
		// back at that saved spot rather than at a fixed layout position.
		if( disp ) {
			_buttonPlaceBet.transform.position = _buttonPlaceBetPosStore;
		}
		else {
			_buttonPlaceBetPosStore = _buttonPlaceBet.transform.position;
			_buttonPlaceBet.transform.position = new Vector3( 99999f , 99999f , -6f );
		}
	}

	//----------

	private void Reset()
	{
		// Restores the idle layout: bet and start buttons in place, place-bet and delete buttons
		// hidden, close button parked, window tweens rewound.
		_betBtn.transform.localPosition = new Vector3(0f, -355f, 0f);
		_startBtn.transform.localPosition = new Vector3(-231f, -415f, 0f);
		SetButtonPlaceBetDisp( false );

		_betWindow.GetComponent<TweenPosition>().Reset(); 
		_betCoinWindow.GetComponent<TweenPosition>().Reset();

		_deleteBetToken.transform.localPosition = new Vector3( 1485f , 385f );
		_closeBtn.transform.position = new Vector3(-34f, 3860f, 40f);
		_roulette._prefabTag.tweenList[7].Reset();
		_roulette._prefabTag.tweenList[6].Reset();

		// Cancel guidance and the start and reset buttons are offered only while any coins are on
		// the table.
		if (total_bet <= 0) {
			SetGuideLabel(GuideLabelType.None );
		}
		else {
			SetGuideLabel(GuideLabelType.CancelBet);
		}

		if( total_bet <= 0 )
		{
			_startBtnUtil.SetEnable(false , _startBtnColorChanger);
			_resetBtnUtil.SetEnable(false , _resetBtnColorChanger);
		}
		else
		{
			_startBtnUtil.SetEnable(true , _startBtnColorChanger);
			_resetBtnUtil.SetEnable(true , _resetBtnColorChanger);
		}

		magunitude = 0;
		// Coins spent or won since the last update are reflected here, as display_coins is copied
		// straight from CasinoCommon.Coin.
		display_coins = CasinoCommon.Coin;
	}

	//----------

	private void EndStartAnimation()
	{
		// State changes to SPINNINGWHEEL before StartWheel hides the table and shows the wheel.
		SetState(State.SPINNINGWHEEL);
		StartWheel();
	}

	//----------

	private void BetButton()
	{
		// Ignored while a result is showing, so a tap cannot start editing during the payout.
		if( _state == State.SHOWINGNUMBER ) {
			return;
		}
		SetState(State.PLACINGBET);
		_betBtn.transform.localPosition = new Vector3( 99999f , 99999f , 0f );
		_startBtn.transform.localPosition = new Vector3( 99999f , 99999f , 0f );

		// Slides the coin window in and empties the coin pile, giving PlaceBetButton an empty
		// stack to fill.
		_betCoinWindow.GetComponent<TweenPosition>().Play(true);
		_coinSet.Reset();

		_deleteBetToken.transform.localPosition = new Vector3( 1485f , 385f );
		_closeBtn.transform.position = new Vector3( 99999f , 99999f , 0f );

		// Change the color of the reset button to desabled
		current_bet_value = 0;
		_resetBtn.GetComponentInChildren<UISlicedSprite>().material.SetColor("_TintColor", Color.grey);
		_resetBtn.GetComponentInChildren<UILabel>().material.SetColor("_Color", Color.grey);
		_resetBtnUtil.SetEnable(false, _resetBtnColorChanger);
		SetGuideLabel(GuideLabelType.Bet);
	}

	/// <summary>
	/// Steps back one level: PLACINGBET returns to BEGIN, and SET_BETCOIN returns to choosing a
	/// spot after undoing the unconfirmed amount.
	/// </summary>
	public void BackToBet() {
		switch( _state ) {
		case State.PLACINGBET:
			_coinSet.Reset();
			_betCoverage.validPosition = false;
			Reset();
			SetState(State.BEGIN);
			break;
		case State.SET_BETCOIN:
			SetBetCoinWindowActive(true);
			_betWindow.GetComponent<TweenPosition>().Reset();
			// AddBet already raised total_bet by the change: a token of 10 edited to 14 added 4,
			// so subtracting 14 - 10 restores it; for a new spot the whole amount comes off.
			total_bet -= (current_bet_value - _betTokenValueSave);
			display_coins = CasinoCommon.Coin;
			_coinSet.SetBetNum(_betTokenValueSave);
			current_bet_value = 0;
			SetButtonPlaceBetDisp( true );
			_betCoverage.StopTileTweenColor();
			SetGuideLabel(GuideLabelType.Bet);
			SetState(State.PLACINGBET);
			break;
		default:
			Debug.AssertMsg(false , "invalid state: " + _state);
			break;
		}
	}

	/// <summary>
	/// Popping the interface stops further physical button callbacks; casino.Close = true is then
	/// set on the casino.
	/// </summary>
	private void CloseRoulette() {
		DisableAllButtons();
		UICamera.PopInterface(this);
		casino.Close = true;
	}

	//----------

	private void ResetButton()
	{
		// Clears every token, then refunds the whole total_bet, which leaves total_bet at 0.
		_betManager.Reset();
		CollectCoins(total_bet);
		_startBtnUtil.SetEnable(false , _startBtnColorChanger);
		_resetBtnUtil.SetEnable(false , _resetBtnColorChanger);

		SetGuideLabel(GuideLabelType.None);
	}

	//----------

	private void StartButton()
	{
		// Requires at least one coin on the table; the spin itself waits for the confirmation box
		// in START_MESSAGE.
		Debug.Assert(total_bet >= BET_MIN);

		DisableAllButtons();
		MessageWindowUtility.FadeBg(false, null);
		RouletteSeCall.Play(RouletteSeCall.RouletteSeId.ROU_START);
		MessageWindowUtility.SetOpenSelectorSe(-1);
		SetState(State.START_MESSAGE);
	}

	private void DisableAllButtons() {
		SetCloseBtnActivate(false);
		_betBtnUtil.SetEnable(false, _betBtnColorChanger);
		_betMinusBtnUtil.SetEnable(false, _betMinusBtnColorChanger);
		_betPlusBtnUtil.SetEnable(false, _betPlusBtnColorChanger);
		_startBtnUtil.SetEnable(false, _startBtnColorChanger);
		_resetBtnUtil.SetEnable(false, _resetBtnColorChanger);
	}

	private void SetBetCoinWindowActive(bool active) {
		var tag = _betCoinWindow.GetComponent<PrefabChildTag>();
		// Win012 is hidden while the amount is being chosen and shown again on confirm or back.
		tag.otherGameObjectList[(int)BetCoinWindow_ListIndex.OtherGameObject_Win012].SetActive(active);
	}

	//----------

	private void CollectCoins( int bet )
	{
		// Returns bet coins to the purse and takes them off the table total.
		CasinoCommon.Coin += bet;
		total_bet -= bet;
		display_coins = CasinoCommon.Coin;
	}

	//----------

	private void PlaceBetButton()
	{
		_deleteBetToken.transform.localPosition = new Vector3( 1485f , 385f );

		// A press while the marker is not on a valid spot only hides the delete button.
		if (_betCoverage.validPosition)
		{
			_betWindow.GetComponent<TweenPosition>().Play(true);
			_betCoverage.StartTileTweenColor();

			SetBetCoinWindowActive(false);
			SetGuideLabel(GuideLabelType.SelectBetCoin);
			SetButtonPlaceBetDisp( false );

			int betToPlace;

			BetToken theBet = _betManager.GetBetToken(_betCoverage.markerPosition);

			if (theBet == null)
			{
				// New spot: the last confirmed amount is clamped to 1..Coin; for example,
				// beforeBetValue 0 gives 1, and beforeBetValue 50 with Coin 20 gives 20.
				_betTokenValueSave = 0;
				betToPlace = beforeBetValue;
				betToPlace = Math.Max(BET_MIN, betToPlace);
				betToPlace = Math.Min(CasinoCommon.Coin , betToPlace);
			}
			else
			{
				// Existing token: editing starts from its value, and total_bet already includes
				// it, so it is not added again.
				_betTokenValueSave = theBet.betValue;
				betToPlace = theBet.betValue;
			}

			if (theBet == null)
			{
				// AddBet starts from the 0 set by BetButton, so current_bet_value becomes
				// betToPlace and display_coins drops by it.
				AddBet(betToPlace);
			}
			else
			{
				current_bet_value = betToPlace;
			}

			_coinSet.SetBetNum(current_bet_value);
			UpdateBetButtonsEnabled();
			SetState(State.SET_BETCOIN);
		}
	}

	//----------

	private void DeleteBetButton()
	{
		// Refunds the token's value straight into Coin, since confirmed tokens were already paid
		// for in EnterButton.
		Debug.Assert( _currentBetToken != null );

		int _value = _currentBetToken.betValue;
		CasinoCommon.Coin += _value;
		total_bet -= _value;
		display_coins = CasinoCommon.Coin;

		if (total_bet <= 0)
		{
			_resetBtnUtil.SetEnable(false , _resetBtnColorChanger);
			_startBtnUtil.SetEnable(false , _startBtnColorChanger);

			SetGuideLabel(GuideLabelType.None);
		}

		_betManager.RemoveBet(_currentBetToken);
		RouletteSeCall.Play(RouletteSeCall.RouletteSeId.ROU_COIN_DOWN);

		NGUITools.Destroy(_currentBetToken.gameObject);
		_currentBetToken = null;

		// Parks the delete button and restores start and reset if bets remain.
		ReturnFromDeleteBetButton();
	}

	//----------

	private void CancelDeleteBetButton() {
		Debug.Assert( _currentBetToken != null );

		_currentBetToken = null;

		ReturnFromDeleteBetButton();
	}

	//----------

	private void ReturnFromDeleteBetButton()
	{
		_deleteBetToken.transform.localPosition = new Vector3( 1485f , 385f );

		// A point far outside the table clears the coverage highlight.
		_betCoverage.UpdateCoverage(new Vector2(9999f, 9999f), false);

		if( total_bet > 0 )
		{
			_startBtnUtil.SetEnable(true , _startBtnColorChanger);
			_resetBtnUtil.SetEnable(true , _resetBtnColorChanger);
		}
	}

	//----------

	private void AddBet(int bet)
	{
		// A negative bet from MinusButton lowers all three values and returns coins to
		// display_coins.
		current_bet_value  += bet;
		total_bet    += bet;
		display_coins -= bet;

		UpdateBetButtonsEnabled();
	}

	//----------

	private void MinusButton()
	{
		int _value = BET_STEP;
		// For example, at 1 coin the step shrinks to 0 and nothing changes, so a token never drops
		// below BET_MIN.
		if( current_bet_value - _value < BET_MIN )
		{
			_value = current_bet_value - BET_MIN;
		}

		if (_value != 0)
		{
			AddBet(-_value);
			_coinSet.SetBetNum(current_bet_value);
		}
	}

	//----------

	private void PlusButton()
	{
		int _value = BET_STEP;
		if( current_bet_value + _value > BET_MAX )
		{
			// Also refused when display_coins cannot cover the step, for example at 500 or with 0
			// coins left.
			_value = BET_MAX - current_bet_value;
		}

		if (_value != 0 && display_coins - _value >= 0)
		{
			AddBet(_value);
			_coinSet.SetBetNum(current_bet_value);
		}
	}

	//----------

	private bool IsPlayMinusBetCoinSe() {
		// Used by the repeat buttons so the count sound plays only while the button is enabled.
		return _betMinusBtnUtil.IsEnabled;
	}

	private bool IsPlayPlusBetCoinSe() {
		return _betPlusBtnUtil.IsEnabled;
	}

	//----------

	private void EnterButton() {
		int _sum = current_bet_value - _betTokenValueSave;

		// A negative sum, as when a token of 10 is lowered to 7, passes the check and returns 3 to
		// Coin.
		if (_sum <= CasinoCommon.Coin)
		{
			CasinoCommon.Coin -= _sum;

			// Remembered as the default amount for the next new spot.
			beforeBetValue = current_bet_value;

			Vector2 markerPos = _betCoverage.markerPosition;
			int bvalue =  current_bet_value;
			int betodds =  _betCoverage.betOdds;
			_betManager.SetBet( markerPos , bvalue , betodds );
			RouletteSeCall.Play(RouletteSeCall.RouletteSeId.ROU_COIN_UP);

			_betCoverage.StopTileTweenColor();

			SetBetCoinWindowActive(true);

			_coinSet.Reset();
			_betCoverage.validPosition = false;

			// Reset resyncs display_coins with the now reduced Coin before the table returns to
			// BEGIN.
			Reset();
			SetState(State.BEGIN);

			// Change the color of the reset button to white
			_resetBtn.GetComponentInChildren<UISlicedSprite>().material.color = Color.white;
			_resetBtn.GetComponentInChildren<UILabel>().material.color = Color.white;
		}
	}

	private void Setup() {
		// Run once from PREPARE after the wheel and UI report ready; pushing the interface makes
		// this object receive physical button calls.
		RouletteWheel.Instance.Setup();
		SetupLanguage();
		SetupSound();

		UICamera.PushInterface(this);
	}

	private void SetupSound() {
		RouletteSeCall.Init();
		CasinoCommon.InitMe();
	}

	private void SetupLanguage() {
        UISprite startTag = _roulette.GetTagKingSlime().spriteList[0];
		// Languages without a case keep their existing sprites; KAN, HAN and KOR reuse the jpn
		// start button sprites.
		switch (lang_func.GetLanguageCode()) {

		case eDQ_LANG_CODE.LANG_START:
		case eDQ_LANG_CODE.LANG_NIPPON:
			startTag.spriteName = "_start_jpn";
			SetupStartBtn("_roulette_start_jpn", "_roulette_start_a_jpn");
			break;

		case eDQ_LANG_CODE.LANG_USA:
			startTag.spriteName = "_start_usa";
			SetupStartBtn("_roulette_start_usa", "_roulette_start_a_usa");
			break;

		case eDQ_LANG_CODE.LANG_FRA:
			startTag.spriteName = "_start_fre";
			SetupStartBtn("_roulette_start_fre", "_roulette_start_a_fre");
			break;

		case eDQ_LANG_CODE.LANG_KAN:
			startTag.spriteName = "_start_kan";
			// Chinese text is not in the resource, use Japanese graphics.
			SetupStartBtn("_roulette_start_jpn", "_roulette_start_a_jpn");
			break;
		
		case eDQ_LANG_CODE.LANG_HAN:
			startTag.spriteName = "_start_han";
			// Chinese text is not in the resource, use Japanese graphics.
			SetupStartBtn("_roulette_start_jpn", "_roulette_start_a_jpn");
			break;
		
		case eDQ_LANG_CODE.LANG_KOR:
			startTag.spriteName = "_start_kor";
			SetupStartBtn("_roulette_start_jpn", "_roulette_start_a_jpn");
			break;
		}

		_roulette.SetLocalizeSet();
	}

	private void SetupStartBtn(string defaultSprite, string selectedSprite) {
		// Only the second UIImageButton on the start tag is changed, so at least two must exist.
		UIImageButton[] startButtons = _roulette.GetTagBtnStart().gameObject.GetComponents<UIImageButton>();
		startButtons[1].normalSprite = defaultSprite;
		startButtons[1].hoverSprite = selectedSprite;
		startButtons[1].pressedSprite = selectedSprite;
		startButtons[1].SetNormalSprite();
	}

	/// <summary>
	/// Hides bet and start; the next tap in NOT_HAVE_ENOUGH_COIN closes the table.
	/// </summary>
	private void NotHaveEnoughCoin() {
		_messageWindow.SetNotHaveEnoughCoinMessage();
		_startBtn.gameObject.SetActive(false);
		_betBtn.gameObject.SetActive(false);
		SetState (State.NOT_HAVE_ENOUGH_COIN);
	}

	//----------

	private void InitCamera()
	{
		App.cameraManager.SetViewportUIForBlackBelt( _tableCamera ) ;
	}

	//----------

	private void PrepareLabelMsg() {
		// Registers the place-bet and delete button labels so SetTextAuto can fill their text.
		foreach( UILabel labelPlaceBet in _buttonPlaceBet.GetComponent<PrefabTag>().textList ) {
			_labelMsgDic.AddLabel(labelPlaceBet);
		}
		foreach( UILabel labelDelete in _deleteBetToken.GetComponent<PrefabTag>().textList ) {
			_labelMsgDic.AddLabel(labelDelete);
		}
		_labelMsgDic.SetTextAuto();
	}

	//----------

	private void Awake() {
		// Coin is loaded here, before Start and the first Update read it.
		Instance = this;
		CasinoCommon.Coin = CasinoCommon.GetInitCoinNum();
		InitCamera();
	}

	private void Start()
	{
		// Button helpers are created here, so button handlers must not run before Start.
		_startBtnUtil = new ButtonUtility( _startBtn );
		_startBtnColorChanger = new ColorChanger();
		_resetBtnUtil = new ButtonUtility( _resetBtn );
		_resetBtnColorChanger = new ColorChanger();
		_betBtnUtil = new ButtonUtility( _betBtn );
		_betBtnColorChanger = new ColorChanger();
		_betMinusBtnUtil = new ButtonUtility( _betMinusBtn );
		_betMinusBtnColorChanger = new ColorChanger();
		_betMinusBtn.GetComponent<UIRepeatButton>().IsPlayCountSeFunc = IsPlayMinusBetCoinSe;
		_betPlusBtnUtil = new ButtonUtility( _betPlusBtn );
		_betPlusBtnColorChanger = new ColorChanger();
		_betPlusBtn.GetComponent<UIRepeatButton>().IsPlayCountSeFunc = IsPlayPlusBetCoinSe;


		_startBtnUtil.SetEnable(false , _startBtnColorChanger);
		_resetBtnUtil.SetEnable(false , _resetBtnColorChanger);
		_betBtnUtil.SetEnable(false , _betBtnColorChanger);

		// Set before Reset so it disables start and reset and clears the guide label.
		total_bet = 0;

		PrepareLabelMsg();
		Reset();
	}

	private void Update() {
		CasinoCommon.Update();
		
		switch (_state)
		{
		case State.PREPARE:
			// Waits each frame until the UI, message window and wheel all report ready.
			if (CasinoNGUI.Instance != null && CasinoNGUI.Instance.IsSetupEnd() && _messageWindow.IsAlready() && RouletteWheel.Instance != null && RouletteWheel.Instance.IsStarted()) {
				Setup();

				if (CasinoCommon.Coin >= 1) {
					_messageWindow.SetPleaseBetMessage();
					SetCloseBtnActivate (false);
					SetState(State.PLEASE_BET);
				} else {
					NotHaveEnoughCoin();
				}
			}
			break;

		case State.PLEASE_BET:
			// Any touch or left click dismisses the invitation.
			if (Input.touchCount > 0 || Input.GetMouseButtonDown(0)) {
				SetCloseBtnActivate (true);
				_messageWindow.Close();
				SetState(State.BEGIN);
			}
			break;

		case State.BEGIN:
			// Re-evaluated every frame: the bet button is enabled only while a coin remains, and a
			// table with no bets and no coins ends play.
			SetCloseBtnActivate (true);
			_betBtnUtil.SetEnable((CasinoCommon.Coin >= 1), _betBtnColorChanger);
			if(total_bet > 0 || CasinoCommon.Coin >= BET_MIN) {
			} else {
				NotHaveEnoughCoin();
			}

			break;
		case State.NOT_HAVE_ENOUGH_COIN:
			if (Input.touchCount > 0 || Input.GetMouseButtonDown(0)) {
				CloseRoulette();
			}
			break;
		case State.PLACINGBET:
			break;
		case State.SET_BETCOIN:
			break;
		case State.START_MESSAGE:
			string message = CasinoCommon.GetText(63815);
			// MessageBox returns false until answered, so this state repeats each frame; the
			// result is read only once it returns true.
			if (MessageWindowUtility.MessageBox(message, true,
				MessageWindow.Style.MessageWithSelect2, MessageWindow.Style.None, MessageWindow.Position.Upper, false, true, true)) {

				MessageWindowUtility.FadeBg(true, null);
				switch (MessageWindowUtility.GetMessageBoxResult()) {
				case MessageWindowUtility.InputResult.Yes:
					_betCoverage.UpdateCoverage(new Vector2(9999f, 9999f), false);
					_deleteBetToken.transform.localPosition = new Vector3( 1485f , 385f );
					_roulette._prefabTag.tweenSpecialPlayList[0].goPlay = true;

					RouletteSeCall.Play(RouletteSeCall.RouletteSeId.ROU_ROLL_START);

					SetState(State.START_ANIMATION);
					break;

				case MessageWindowUtility.InputResult.No:
					// Restores the buttons DisableAllButtons turned off; BEGIN re-enables the bet
					// button on the next frame.
					_startBtnUtil.SetEnable(true, _startBtnColorChanger);
					_resetBtnUtil.SetEnable(true, _resetBtnColorChanger);
					SetState(State.BEGIN);
					break;

				default:
					Debug.Assert(false);
					break;
				}
			}
			break;
		case State.START_ANIMATION:
			break;
		case State.SPINNINGWHEEL:
			break;
		case State.SHOWINGNUMBER:
			// One-time setup: bets count as resolved, so total_bet is cleared before payout.
			if( _state_frame == 0 ) {
				_time = Time.realtimeSinceStartup;
				_ShowingNumberStep = 0;
				total_bet = 0;
				SetGuideLabel(GuideLabelType.None);
				_startBtnUtil.SetEnable(false, _startBtnColorChanger);
				_resetBtnUtil.SetEnable(false, _resetBtnColorChanger);
			}

			if (_ShowingNumberStep == 0) {
				// After 3 seconds the bets are checked, winnings added and the coin count saved.
				if (Time.realtimeSinceStartup >= _time + 3) {
					_betManager.TestBestsForWin(winning_number);

					int winCoins = _betManager.GetWinCoins();
					CasinoCommon.Coin += winCoins;

					CasinoCommon.SetCoinNumToSaveData();

                    if (winCoins > 0) {
						// bingo!
						_messageWindow.SetCongratulationsMessage(winCoins);
                    } else {
						_messageWindow.SetLostMessage();
					}
					_ShowingNumberStep = 1;
				}
			}
			else if (_ShowingNumberStep == 1) {
				// After 6 seconds the result closes once the count-up has caught up or on a tap; a
				// loss leaves display_coins equal to Coin and closes at once.
				if (Time.realtimeSinceStartup >= _time + 6) {
					if (display_coins == CasinoCommon.Coin || Input.touchCount > 0 || Input.GetMouseButtonDown(0)) {
						display_coins = CasinoCommon.Coin;

						_messageWindow.Close();

						if (CasinoCommon.HasCoinFull()) {
							SetState(State.COIN_MAXOVER);
						} else {
							Reset();
							_betManager.Reset();
							SetState(State.BEGIN);
						}

						_ShowingNumberStep = 2;
					}
				}
				// Counts one coin per frame toward Coin, so a 30 coin win takes 30 frames unless a
				// tap snaps it.
				if (display_coins < CasinoCommon.Coin) {
					++display_coins;
				}
				if (display_coins > CasinoCommon.Coin) {
					--display_coins;
				}
			}

			//----

			// 当たったコマの光らせ（コルーチンだと値がバカになったので、Updateで簡易アニメ）
			GameObject winMarker = _roulette._prefabTag.otherGameObjectList[1];
			// Alternates every 8 frames between parking the marker aside and covering the winning
			// cell; it also parks it when this frame already left SHOWINGNUMBER.
			if (_state_frame / 8 % 2 == 1 || _state != State.SHOWINGNUMBER) {
				Vector3 pos = new Vector3(700f, 0f, 0f);
				winMarker.transform.localPosition = pos;
			}
			else {
				var rect = _betCoverage.tableRects[ winning_number ];
				Vector3 pos = new Vector3(rect.x, rect.y, 0f) + _betCoverage.transform.position;
				winMarker.transform.position = pos;
				winMarker.transform.localScale = new Vector3(rect.width, rect.height, 1f);
			}
			break;
		case State.COIN_MAXOVER:
			// Shown when CasinoCommon.HasCoinFull reports full; Yes keeps playing, No closes the
			// table.
			string _message = CasinoCommon.GetText(63818);
			if (MessageWindowUtility.MessageBox(_message, true,
				MessageWindow.Style.MessageWithSelect2, MessageWindow.Style.None, MessageWindow.Position.Upper, false, true, true)) {

				switch (MessageWindowUtility.GetMessageBoxResult()) {

				case MessageWindowUtility.InputResult.Yes:
					Reset ();
					_betManager.Reset();
					SetState (State.BEGIN);
					break;
							
				case MessageWindowUtility.InputResult.No:
					CloseRoulette();
					SetState (State.CLOSE);
					break;
							
				default:
					Debug.Assert (false);
					break;
				}
			}
			break;
		case State.CLOSE:
			break;
		}
		// Counts frames in the current state for SHOWINGNUMBER's setup and blinking.
		++_state_frame;
	}

	private void OnDestroy() {
		// Clears Instance so the static reference does not outlive this object.
		CasinoSeCall.Clear();
		Instance = null;
	}

	// IPhysicalBackButton member

	public void OnClickPhysicalBackButton()
	{
		// During bet editing, back steps out one level; otherwise it closes the table only while
		// the close button is shown.
		if (_state == State.PLACINGBET || _state == State.SET_BETCOIN) {
			BackToBet();
		}
		else if (_closeBtn.activeInHierarchy) {
			CloseRoulette();
		}
	}

	// IControlPhysicalButton member

	public bool CanOpenQuitDialog() {
		// The quit dialog is allowed only when OnClickPhysicalBackButton would do nothing.
		if (_state == State.PLACINGBET || _state == State.SET_BETCOIN)
		{
			return false;
		}
		else if (_closeBtn.activeInHierarchy)
		{
			return false;
		}
		return true;
	}
}
