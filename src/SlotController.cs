using UnityEngine;

/// <summary>
/// The slot machine: three drums (DrumController) of one machine type and the bet counter
/// (CoinCounter). Bet moves one coin from the coins held onto the counter; Start spins the drums.
/// Drum 0 slows down on its own, and each drum that stops asks the next to stop. When the last has
/// stopped, three equal faces on the centre line (GetTile(0)) pay the bet times PAY_RATE times the
/// face: the counter counts up to the payout, then down to zero as the coins go to the player
/// (face 7 with the big fanfare, 5 and 6 the middle one, the others the small one). A loss counts
/// the bet down to zero.
/// </summary>
public class SlotController : MonoBehaviour
{
	const int PAY_RATE = 10;
	/// <summary>Frames a count of the counter takes.</summary>
	const int COUNT_FRAMES = 30;

	enum State
	{
		BET,
		SPIN,
		PAYOUT,
		COUNT,
	}

	public static SlotController Instance { get; private set; }

	public int machineType;
	public DrumController[] drums = new DrumController[DrumController.DRUM_NUM];
	public CoinCounter coinCounter;
	public UILabel coinLabel;
	public UILabel betLabel;
	public UILabel resultLabel;

	State _state = State.BET;
	int _payout;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		CasinoCommon.Coin = CasinoCommon.GetInitCoinNum();
		SlotSeCall.Init();
		CasinoCommon.InitMe();
		for (int i = 0; i < DrumController.DRUM_NUM; i++) {
			drums[i].CreateDrum(i, machineType);
		}
		UpdateLabels();
	}

	void OnDestroy()
	{
		CasinoSeCall.Clear();
		if (Instance == this) {
			Instance = null;
		}
	}

	void Update()
	{
		CasinoCommon.Update();

		switch (_state) {
		case State.PAYOUT:
			// The counter has counted up to the payout: the coins go to the player.
			if (coinCounter.IsAllStop()) {
				CasinoCommon.Coin = Mathf.Min(CasinoCommon.Coin + _payout, CasinoCommon.COIN_MAX);
				CasinoCommon.SetCoinNumToSaveData();
				Debug.Log("[slot] " + _payout + " coins paid: " + CasinoCommon.Coin + " held");
				coinCounter.AddCasinoBetCoin(-coinCounter.slot_bet_coin, COUNT_FRAMES, 1);
				_state = State.COUNT;
				UpdateLabels();
			}
			break;
		case State.COUNT:
			if (coinCounter.IsAllStop()) {
				SlotSeCall.Play(SlotSeCall.SlotSeId.SLOT_COUNT_STOP);
				_state = State.BET;
				UpdateLabels();
			}
			break;
		}
	}

	void PressBetBtn()
	{
		if (_state != State.BET || CasinoCommon.Coin < 1) {
			return;
		}
		CasinoCommon.Coin -= 1;
		coinCounter.AddCasinoBetCoin(1);
		SlotSeCall.Play(SlotSeCall.SlotSeId.SLOT_BET);
		UpdateLabels();
	}

	void PressStartBtn()
	{
		if (_state != State.BET || coinCounter.slot_bet_coin <= 0) {
			return;
		}
		foreach (DrumController drum in drums) {
			drum.StartSpinning();
		}
		SlotSeCall.Play(SlotSeCall.SlotSeId.SLOT_START);
		SlotSeCall.Play(SlotSeCall.SlotSeId.SLOT_ROLL);
		resultLabel.text = string.Empty;
		_state = State.SPIN;
		Debug.Log("[slot] spin with " + coinCounter.slot_bet_coin + " coins");
	}

	/// <summary>Lets drum id slow down and stop, time seconds from now.</summary>
	public void DrumStopRequest(int id, float time)
	{
		drums[id].SetStartSlowdownTime(Time.realtimeSinceStartup + time);
	}

	/// <summary>A drum has stopped; the last one ends the spin.</summary>
	public void DrumFinishedMoving(int id)
	{
		Debug.Log("[slot] drum " + id + " stops on " + drums[id].GetTile(0));
		if (id != DrumController.DRUM_NUM - 1) {
			return;
		}
		SlotSeCall.Stop(SlotSeCall.SlotSeId.SLOT_ROLL);

		int face = drums[0].GetTile(0);
		bool isWin = drums[1].GetTile(0) == face && drums[2].GetTile(0) == face;
		int bet = coinCounter.slot_bet_coin;
		_payout = isWin ? bet * PAY_RATE * face : 0;
		resultLabel.text = drums[0].GetTile(0) + " " + drums[1].GetTile(0) + " " + drums[2].GetTile(0) + (isWin ? " +" + _payout : string.Empty);
		Debug.Log("[slot] result " + resultLabel.text + " (bet " + bet + ", pays " + _payout + ")");

		if (isWin) {
			coinCounter.AddCasinoBetCoin(_payout - bet, COUNT_FRAMES, 1);
			CasinoMeCall.Play(face == 7 ? CasinoMeCall.CasinoFanfareId.CASINO_FANFARE_BIG :
							  face >= 5 ? CasinoMeCall.CasinoFanfareId.CASINO_FANFARE_MID : CasinoMeCall.CasinoFanfareId.CASINO_FANFARE_SML);
			_state = State.PAYOUT;
		}
		else {
			CasinoCommon.SetCoinNumToSaveData();
			coinCounter.AddCasinoBetCoin(-bet, COUNT_FRAMES, 0);
			_state = State.COUNT;
		}
		UpdateLabels();
	}

	void UpdateLabels()
	{
		coinLabel.text = CasinoCommon.Coin.ToString();
		betLabel.text = coinCounter.slot_bet_coin.ToString();
	}
}
