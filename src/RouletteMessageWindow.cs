using UnityEngine;

/// <summary>
/// The message the roulette table shows over itself: please bet, not enough coins, the coins won
/// (with the small fanfare) or the loss. It is ready once it has started.
/// </summary>
public class RouletteMessageWindow : MonoBehaviour
{
	const int MSG_PLEASE_BET = 63800;
	const int MSG_NOT_HAVE_ENOUGH_COIN = 63801;
	const int MSG_CONGRATULATIONS = 63802;
	const int MSG_LOST = 63803;

	public GameObject _window;
	public UILabel _label;

	bool _isStarted;

	void Start()
	{
		Close();
		_isStarted = true;
	}

	public bool IsAlready()
	{
		return _isStarted;
	}

	public void SetPleaseBetMessage()
	{
		Show(MSG_PLEASE_BET);
	}

	public void SetNotHaveEnoughCoinMessage()
	{
		Show(MSG_NOT_HAVE_ENOUGH_COIN);
	}

	public void SetCongratulationsMessage(int coins)
	{
		LabelMsgDic.GetMessage(_label).SetValue(0, coins, 0);
		Show(MSG_CONGRATULATIONS);
		CasinoMeCall.Play(CasinoMeCall.CasinoFanfareId.CASINO_FANFARE_SML);
	}

	public void SetLostMessage()
	{
		Show(MSG_LOST);
		RouletteSeCall.Play(RouletteSeCall.RouletteSeId.ROU_COIN_LOST);
	}

	public void Close()
	{
		_window.SetActive(false);
	}

	void Show(int msgNo)
	{
		_window.SetActive(true);
		LabelMsgDic.SetText(_label, msgNo);
	}
}
