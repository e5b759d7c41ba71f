/// <summary>The actions the player AI keeps for a member while it thinks.</summary>
public class DQ_AI_THINK_LIST
{
	public const int THINK_MAX = 32;

	public DQ_AI_THINK_PARAM[]	list	= mg_memory.NEW_TABLE<DQ_AI_THINK_PARAM>(null, THINK_MAX);
	public int					num;

	public void Init()
	{
		for (int i = 0; i < list.Length; i++) {
			list[i].Init();
		}
		num = 0;
	}
}
