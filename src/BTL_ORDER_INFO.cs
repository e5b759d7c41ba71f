/// <summary>One character's action of a round as the analyser carries it out: who, what, and on whom.</summary>
public class BTL_ORDER_INFO : CppClass
{
	public const int TARGET_MAX = 32;

	public BTL_CHARA_INFO		actor;
	public ACTION_LIST_E		action_id;
	public ACTION_DATA			p_action_data;
	public BTL_CHARA_INFO[]		target		= new BTL_CHARA_INFO[TARGET_MAX];
	public int					target_num;

	public static implicit operator bool(BTL_ORDER_INFO order)
	{
		return order != null;
	}

	public void Clear()
	{
		actor = null;
		action_id = ACTION_LIST_E.NULL;
		p_action_data = null;
		for (int i = 0; i < target.Length; i++) {
			target[i] = null;
		}
		target_num = 0;
	}
}
