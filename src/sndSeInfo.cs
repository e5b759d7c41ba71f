/// <summary>
/// One sound effect to play: its bank, the native sound made for it, and how it plays.
/// </summary>
public struct sndSeInfo
{
	public int soundID;
	public int bankID;
	public int randomPitch;
	public float pitchUpper;
	public float pitchLower;
	public float vol;
	public float fadeOutTime;
}
