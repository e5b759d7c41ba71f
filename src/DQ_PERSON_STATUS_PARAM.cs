/// <summary>
/// One party member's status in the save: level (0 is level 1), experience, HP and MP with their
/// maxima, the base parameters (strength, agility, resilience, wisdom, luck), status bits and
/// skill points in each of the five skill lines.
/// </summary>
[System.Serializable]
public class DQ_PERSON_STATUS_PARAM
{
	public const int CHARA_PARAM_NUM	= 5;
	public const int SKILL_NUM			= 5;
	public const int LEVEL_MAX			= 98;	// level 99 shown
	public const int HPMP_MAX			= 999;
	public const int PARAM_MAX			= 999;
	public const int SKILL_POINT_MAX	= 100;

	public short	level;
	public uint		exp;
	public short	hp;
	public short	hp_max;
	public short	mp;
	public short	mp_max;
	public short[]	param		= new short[CHARA_PARAM_NUM];
	public long		status;
	public short[]	skill_param	= new short[SKILL_NUM];
	public short	remain_skill_point;

	public void Init()
	{
		level = 0;
		exp = 0;
		hp = 0;
		hp_max = 0;
		mp = 0;
		mp_max = 0;
		Conversion.ZeroClear(param);
		status = 0;
		Conversion.ZeroClear(skill_param);
		remain_skill_point = 0;
	}

	public void CopyTo(DQ_PERSON_STATUS_PARAM other)
	{
		other.level = level;
		other.exp = exp;
		other.hp = hp;
		other.hp_max = hp_max;
		other.mp = mp;
		other.mp_max = mp_max;
		param.CopyTo(other.param, 0);
		other.status = status;
		skill_param.CopyTo(other.skill_param, 0);
		other.remain_skill_point = remain_skill_point;
	}

	public int GetLevel()
	{
		return level;
	}

	public uint GetExp()
	{
		return exp;
	}

	public int GetHp()
	{
		return hp;
	}

	public int GetHpMax()
	{
		return hp_max;
	}

	public int GetMp()
	{
		return mp;
	}

	public int GetMpMax()
	{
		return mp_max;
	}

	/// <summary>HP is kept between 0 and the maximum raised by max_diff (equipment bonus).</summary>
	public void SetHp(int value, int max_diff)
	{
		hp = (short)Clamp(value, 0, hp_max + max_diff);
	}

	public void SetMp(int value, int max_diff)
	{
		mp = (short)Clamp(value, 0, mp_max + max_diff);
	}

	/// <summary>Base parameter: 0 strength, 1 agility, 2 resilience, 3 wisdom, 4 luck.</summary>
	public int GetCharaParam(int no)
	{
		return param[no];
	}

	public long GetStatusInfo()
	{
		return status;
	}

	public void SetState(long state)
	{
		status = state;
	}

	/// <summary>1 when any of the bits of mask is set, else 0.</summary>
	public int CheckStatusInfo(long mask)
	{
		return (status & mask) != 0 ? 1 : 0;
	}

	/// <summary>mode 0 clears the bits of mask, mode 1 sets them.</summary>
	public void SetStatusInfo(long mask, int mode)
	{
		if (mode == 0) {
			status &= ~mask;
		} else {
			status |= mask;
		}
	}

	public int GetSkillParam(int no)
	{
		return skill_param[no];
	}

	public void SetSkillParam(int no, short value)
	{
		skill_param[no] = (short)Clamp(value, 0, SKILL_POINT_MAX);
	}

	public void AddSkillParam(int no, short value)
	{
		SetSkillParam(no, (short)(skill_param[no] + value));
	}

	static int Clamp(int value, int min, int max)
	{
		if (value < min) {
			return min;
		}
		if (value > max) {
			return max;
		}
		return value;
	}
}
