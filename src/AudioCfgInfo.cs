/// <summary>
/// A streamed piece of music: its bank and the native sound playing it.
/// </summary>
public struct AudioCfgInfo
{
	public int soundID;
	public int bankID;
}
