/// <summary>
/// One music slot of the scene (field or battle): the music number, whether it plays, and its
/// volume, which fades toward NowFadeBgmVol.
/// </summary>
public class BGM_INFO
{
	public int bgm_no = -1;
	public bool playing;
	public bool paused;
	public float NowBgmVol = 1f;
	public float NowFadeBgmVol = 1f;
	/// <summary>Frames left of the running fade, and the volume it ends at.</summary>
	public int fadeFrames;
	public float fadeTarget = 1f;
}
