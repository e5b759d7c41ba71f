/// <summary>
/// One action the player AI weighed for a member: the action, its target, the items it uses and
/// the score the AI data gave it. One is better than another when its score is higher.
/// </summary>
public class DQ_AI_THINK_PARAM
{
	public ACTION_LIST_E		action_id;
	public float				score;
	public int					scene_id;
	public GROUP_ID				target_group_id;
	public int					target_group_list_id;
	public int					use_item_id;
	public int					use_have_item_id;
	public int					dmg;
	public int					select_priority;
	public ACTION_CHAR_LIST		pTarCharInfo;
	public bool					heal_dying_chara;
	public bool					fail_second_check;

	public DQ_AI_THINK_PARAM()
	{
		Init();
	}

	public void Init()
	{
		action_id = ACTION_LIST_E.NULL;
		score = 0f;
		scene_id = -1;
		target_group_id = GROUP_ID.NONE;
		target_group_list_id = 0;
		use_item_id = -1;
		use_have_item_id = -1;
		dmg = 0;
		select_priority = 0;
		pTarCharInfo = null;
		heal_dying_chara = false;
		fail_second_check = false;
	}

	public static bool operator >(DQ_AI_THINK_PARAM a, DQ_AI_THINK_PARAM b)
	{
		return a.score > b.score;
	}

	public static bool operator <(DQ_AI_THINK_PARAM a, DQ_AI_THINK_PARAM b)
	{
		return a.score < b.score;
	}
}
