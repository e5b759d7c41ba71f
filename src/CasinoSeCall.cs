/// <summary>
/// Holds the sound handle and file name shared by the roulette, bingo and slot effect classes. Both
/// are static, so each subclass Init overwrites the handle loaded by the last one. SndLoad loads
/// the named file into the ENEMY port, and Clear deletes that port.
/// </summary>
public abstract class CasinoSeCall
{
	public static void Clear()
	{
		snd_mngr.sndDeletePort(SND_PORT.ENEMY);
	}

	protected static SND_ID sndId = (SND_ID)0U;

	protected static string sndFileName = string.Empty;

	protected CasinoSeCall()
	{
	}

	protected static void SndLoad()
	{
		FileBytePtr info = new FileBytePtr(new byte[1024]);
		// If the file fails to load, sndId keeps its previous value.
		if (file.LoadFile2("snd2/mon/" + CasinoSeCall.sndFileName + ".snd", ref info))
		{
			CasinoSeCall.sndId = snd_mngr.sndLoadSound(SND_PORT.ENEMY, info);
		}
	}
}
