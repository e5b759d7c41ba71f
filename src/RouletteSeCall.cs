/// <summary>
/// Plays, stops and fades the effects in one loaded sound file, using the handle shared through
/// CasinoSeCall. Init must run first.
/// </summary>
public class RouletteSeCall : CasinoSeCall
{
	public static void Init()
	{
		CasinoSeCall.sndFileName = "EN_900";
		CasinoSeCall.SndLoad();
	}

	public static void Play(RouletteSeCall.RouletteSeId id)
	{
		snd_mngr.sndSePlay(CasinoSeCall.sndId, (int)id, 0);
	}

	public static void Stop(RouletteSeCall.RouletteSeId id)
	{
		snd_mngr.sndSeStop(CasinoSeCall.sndId, (int)id, 0);
	}

	public static void FadeOut(RouletteSeCall.RouletteSeId id, float time)
	{
		// The time value is passed straight through to the sound manager's fade.
		snd_mngr.SeFadeOutSeID(CasinoSeCall.sndId, (int)id, time);
	}

	public enum RouletteSeId
	{
		ROU_CURSOR,
		ROU_COIN_UP,
		ROU_START,
		ROU_ROLL,
		ROU_BALL_IN,
		/// <summary>
		/// Effect number 5 is skipped, so each value after it matches its number in the file.
		/// </summary>
		ROU_ROLL_START = 6,
		ROU_BALL_BOUND,
		ROU_COIN_LOST,
		ROU_COUNT,
		ROU_COIN_DOWN,
		DUMMY = -1
	}
}
