/// <summary>
/// What a battle character is about to do: its action, the action's table entry, direction and
/// range, the target group and place in it, its tactic, the status shown on it, and whom its
/// action last reached.
/// </summary>
public class BTL_AI_PARAM : CppClass
{
	public ACTION_LIST_E		action_id;
	public ACTION_DATA			p_action_data;
	public TARGET_DIR			direction;
	public TARGET_RANGE			range;
	public GROUP_ID				target_group_id		= GROUP_ID.NONE;
	public int					target_group_list_id;
	/// <summary>The tactic: the player gives the orders (COMMAND) until one is chosen.</summary>
	public PLAYER_AI_TYPE		playerAIType		= PLAYER_AI_TYPE.COMMAND;
	public long					status_flag;
	public ACTION_SUBSTATUS_E[]	substatus			= new ACTION_SUBSTATUS_E[2];
	/// <summary>The places (in their group) of the characters the action last reached.</summary>
	public int[]				act_target_group_list_id	= new int[BTL_ORDER_INFO.TARGET_MAX];

	public void Copy(BTL_AI_PARAM src)
	{
		action_id				= src.action_id;
		p_action_data			= src.p_action_data;
		direction				= src.direction;
		range					= src.range;
		target_group_id			= src.target_group_id;
		target_group_list_id	= src.target_group_list_id;
		playerAIType			= src.playerAIType;
		status_flag				= src.status_flag;
		System.Array.Copy(src.substatus, substatus, substatus.Length);
		System.Array.Copy(src.act_target_group_list_id, act_target_group_list_id, act_target_group_list_id.Length);
	}
}
