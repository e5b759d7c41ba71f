/// <summary>
/// A navigation window slot: whether it shows a balloon or a prompt, what for, its rank by
/// distance from the camera and the party member it stands for in a party talk.
/// </summary>
public struct sNaviWinInfo
{
	public eNaviStatus status;
	public sNaviInfo info;
	public int camnear;
	public int partyTalkIndex;
}
