/// <summary>What the player AI notes about one character of the round (CPlayerAI2.CalcSituationTurn).</summary>
public class AI_CHAR_INFO
{
	public ACTION_CHAR_LIST	pCharList;
	public BTL_CHARA_INFO	pCharInfo;
	public int				scene_id;
	public int				same_group_num;
	public bool				can_action;

	public void Init()
	{
		pCharList = null;
		pCharInfo = null;
		scene_id = -1;
		same_group_num = 0;
		can_action = false;
	}
}
