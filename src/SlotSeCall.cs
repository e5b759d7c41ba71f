/// <summary>
/// Plays and stops slot-machine sound effects from one file, through CasinoSeCall's shared handle.
/// Init must run first.
/// </summary>
public class SlotSeCall : CasinoSeCall
{
	public static void Init()
	{
		CasinoSeCall.sndFileName = "EN_902";
		CasinoSeCall.SndLoad();
	}

	public static void Play(SlotSeCall.SlotSeId id)
	{
		snd_mngr.sndSePlay(CasinoSeCall.sndId, (int)id, 0);
	}

	public static void Stop(SlotSeCall.SlotSeId id)
	{
		snd_mngr.sndSeStop(CasinoSeCall.sndId, (int)id, 0);
	}

	public enum SlotSeId
	{
		SLOT_BET,
		SLOT_START,
		SLOT_ROLL,
		/// <summary>
		/// Numbers 3 and 4 are skipped, so this value matches number 5 in the file.
		/// </summary>
		SLOT_COUNT_STOP = 5,
		DUMMY = -1
	}
}
