/// <summary>
/// The sound volumes of the system save, 0 (silent) to VOLUME_MAX.
/// </summary>
[System.Serializable]
public class SvSoundOption
{
	public const int VOLUME_MAX = 10;

	public int bgmVolume;
	public int seVolume;

	public void Initialize()
	{
		bgmVolume = VOLUME_MAX;
		seVolume = VOLUME_MAX;
	}

	public void CopyTo(SvSoundOption other)
	{
		other.bgmVolume = bgmVolume;
		other.seVolume = seVolume;
	}
}
