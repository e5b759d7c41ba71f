/// <summary>
/// Which of a member's actions a flow step tries: the normal attack (normal), actions of the given
/// effect types, actions with any of the given ACTION_EFFECT_FLAG bits, or the given action ids.
/// second_check set drops a target that fails CMonsterAI.SecondCheck (the normal attack never is).
/// </summary>
public class CPlayerAIAction
{
	public int					ID;
	public int					second_check;
	public bool					normal;
	public uint					flag;
	public ACTION_EFFECT_E[]	effect		= new ACTION_EFFECT_E[0];
	public int[]				action_id	= new int[0];

	/// <summary>Whether an action (with its table entry) is one of this step's.</summary>
	public bool IsMatch(int act_id, ACTION_DATA data, int normal_action_id)
	{
		if (normal && act_id == normal_action_id) {
			return true;
		}
		if (System.Array.IndexOf(action_id, act_id) >= 0) {
			return true;
		}
		if (data == null) {
			return false;
		}
		if ((data.effect_flags & flag) != 0) {
			return true;
		}
		return System.Array.IndexOf(effect, data.effectType) >= 0;
	}
}
