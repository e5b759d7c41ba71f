/// <summary>
/// A thing found by the navigation search: what it is, its distance, its index in the search
/// and the party member it stands for in a party talk.
/// </summary>
public struct sNaviSrchInfo
{
	public sNaviInfo info;
	public float dis;
	public int index;
	public int partyTalkIndex;
}
