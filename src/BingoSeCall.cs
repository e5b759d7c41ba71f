/// <summary>
/// Plays and stops sound effects from one sound file, through the shared sound handle that
/// CasinoSeCall holds. Init must load the file before Play or Stop is used.
/// </summary>
public class BingoSeCall : CasinoSeCall
{
	public static void Init()
	{
		CasinoSeCall.sndFileName = "EN_901";
		CasinoSeCall.SndLoad();
	}

	public static void Play(BingoSeCall.BingoSeId id)
	{
		// Each enum value's integer is passed as the effect number inside the loaded file. Because
		// of the gap in the enum, number 5 is never requested.
		snd_mngr.sndSePlay(CasinoSeCall.sndId, (int)id, 0);
	}

	public static void Stop(BingoSeCall.BingoSeId id)
	{
		snd_mngr.sndSeStop(CasinoSeCall.sndId, (int)id, 0);
	}

	public enum BingoSeId
	{
		BINGO_HOIMI_DOWN = 1,
		BINGO_HOIMI_UP,
		BINGO_BALL_THROW,
		BINGO_BALL_IN,
		BINGO_START = 6,
		BINGO_NUMBER_DISP,
		BINGO_REACH,
		DUMMY = -1
	}
}
