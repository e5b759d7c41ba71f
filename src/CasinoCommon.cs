/// <summary>
/// What the casino's games share: the coins in play (read from the save when a game starts and
/// written back by SetCoinNumToSaveData), the games' texts and their fanfares.
/// </summary>
public static class CasinoCommon
{
	/// <summary>The most coins a save holds (the coin exchange sells up to this many).</summary>
	public const int COIN_MAX = 99999999;

	/// <summary>The coins the player has in the game now.</summary>
	public static int Coin { get; set; }

	/// <summary>The coins of the save in play.</summary>
	public static int GetInitCoinNum()
	{
		return dq_main.SaveData.CasinoData.Coin;
	}

	public static void SetCoinNumToSaveData()
	{
		dq_main.SaveData.CasinoData.Coin = Coin;
	}

	public static bool HasCoinFull()
	{
		return Coin >= COIN_MAX;
	}

	/// <summary>The text of a casino message (a common message).</summary>
	public static string GetText(int msgNo)
	{
		return MessageManager.GetCommonMsgBody(msgNo, true);
	}

	/// <summary>Readies the fanfares (the game calls Update once a frame after this).</summary>
	public static void InitMe()
	{
		CasinoMeCall.Init();
	}

	/// <summary>Brings the music back once a fanfare has ended.</summary>
	public static void Update()
	{
		CasinoMeCall.Update();
	}
}
