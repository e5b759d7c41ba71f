/// <summary>
/// What one action does to one target: who acted on whom (scene id and unit id), the target's
/// place among the action's targets, its numbers before and after, and the result of the action's
/// effect (one of damage, heal, MP damage, MP heal, tension, status, death, revival, or none).
/// </summary>
public class brsCAction : CppClass
{
	private ACTION_LIST_E	m_action_id;
	private int				m_actor_info_id;
	private int				m_actor_unit_id;
	private int				m_target_info_id;
	private int				m_target_unit_id;
	private int				m_target_group_offset;
	private brsCTargetInfo	m_before	= new brsCTargetInfo();
	private brsCTargetInfo	m_after		= new brsCTargetInfo();

	public brsCDamage		damage;
	public brsCHeal			heal;
	public brsCMpDamage		mp_damage;
	public brsCMpHeal		mp_heal;
	public brsCTame			tame;
	public brsCStatusOnOff	status_onoff;
	public brsCDeath		death;
	public brsCRevival		revival;

	public brsCAction(ACTION_LIST_E action_id, BTL_CHARA_INFO actor, BTL_CHARA_INFO target, int target_group_offset)
	{
		m_action_id = action_id;
		m_actor_info_id = actor.scene_id;
		m_actor_unit_id = actor.unit_id;
		m_target_info_id = target.scene_id;
		m_target_unit_id = target.unit_id;
		m_target_group_offset = target_group_offset;
		m_before.Set(target);
		m_after.Copy(m_before);
	}

	public static implicit operator bool(brsCAction r)
	{
		return r != null;
	}

	public ACTION_LIST_E GetActionID()
	{
		return m_action_id;
	}

	public int GetActorInfoID()
	{
		return m_actor_info_id;
	}

	public int GetActorUnitID()
	{
		return m_actor_unit_id;
	}

	public int GetTargetInfoID()
	{
		return m_target_info_id;
	}

	public int GetTargetUnitID()
	{
		return m_target_unit_id;
	}

	public int GetTargetGroupOffset()
	{
		return m_target_group_offset;
	}

	public brsCTargetInfo GetBeforeInfo()
	{
		return m_before;
	}

	public brsCTargetInfo GetAfterInfo()
	{
		return m_after;
	}

	public brsCDamage GetDamageResult()
	{
		return damage;
	}

	public brsCHeal GetHealResult()
	{
		return heal;
	}

	public brsCMpDamage GetMpDamageResult()
	{
		return mp_damage;
	}

	public brsCMpHeal GetMpHealResult()
	{
		return mp_heal;
	}

	public brsCTame GetTameResult()
	{
		return tame;
	}

	public brsCStatusOnOff GetStatusOnOffResult()
	{
		return status_onoff;
	}

	public brsCDeath GetDeathResult()
	{
		return death;
	}

	public brsCRevival GetRevivalResult()
	{
		return revival;
	}
}
