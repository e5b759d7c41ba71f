/// <summary>
/// One monster of the monster record in a save: how many the party defeated and how many of its
/// normal (0) and rare (1) drops it got.
/// </summary>
[System.Serializable]
public class SUBDUE_MONSTER_DATA
{
	public const int ITEM_NUM = 2;

	public int		unique_id;
	public int		kill;
	public int[]	get_inum = new int[ITEM_NUM];

	public void CopyTo(SUBDUE_MONSTER_DATA other)
	{
		other.unique_id = unique_id;
		other.kill = kill;
		get_inum.CopyTo(other.get_inum, 0);
	}
}
