/// <summary>
/// The monsters of an encounter: up to GROUP_MAX groups, each of one kind of monster and a count.
/// </summary>
public class ENCOUNT_MONSTER_LIST
{
	public const int GROUP_MAX = 4;

	public class GROUP
	{
		public int monsterID;
		public int monsterCount;
	}

	public int groupCount;
	public GROUP[] info = { new GROUP(), new GROUP(), new GROUP(), new GROUP() };

	public void Init()
	{
		groupCount = 0;
		for (int i = 0; i < GROUP_MAX; i++) {
			info[i].monsterID = 0;
			info[i].monsterCount = 0;
		}
	}
}
