/// <summary>A character's numbers at one moment of an action (before or after it).</summary>
public class brsCTargetInfo : CppClass
{
	private int		m_hp;
	private int		m_max_hp;
	private int		m_mp;
	private int		m_max_mp;
	private long	m_status;
	private int		m_tame;
	private int		m_defense;
	private int		m_agility;
	private bool	m_dead;

	/// <summary>
	/// Lets a reference stand in a condition, so `if (info)` is a null test.
	/// </summary>
	public static implicit operator bool(brsCTargetInfo info)
	{
		return info != null;
	}

	/// <summary>Takes the character's numbers as they stand.</summary>
	public void Set(BTL_CHARA_INFO c)
	{
		m_hp = c.GetHp();
		m_max_hp = c.GetHpMax();
		m_mp = c.GetMp();
		m_max_mp = c.GetMpMax();
		m_status = c.GetState();
		m_tame = c.GetTameLevel();
		m_defense = c.sts_param.defence[1];
		m_agility = c.sts_param.agility[1];
		// Counts the character dead when it is not alive or has no HP left, so one with 0 HP is
		// dead even while IsAlive still says true.
		m_dead = !c.IsAlive() || m_hp <= 0;
	}

	/// <summary>
	/// Copies every field straight from src, which must not be null.
	/// </summary>
	public void Copy(brsCTargetInfo src)
	{
		m_hp = src.m_hp;
		m_max_hp = src.m_max_hp;
		m_mp = src.m_mp;
		m_max_mp = src.m_max_mp;
		m_status = src.m_status;
		m_tame = src.m_tame;
		m_defense = src.m_defense;
		m_agility = src.m_agility;
		m_dead = src.m_dead;
	}

	public int GetHP()
	{
		return m_hp;
	}

	public int GetMaxHP()
	{
		return m_max_hp;
	}

	public int GetMP()
	{
		return m_mp;
	}

	public int GetMaxMP()
	{
		return m_max_mp;
	}

	public long GetStatus()
	{
		return m_status;
	}

	public int GetTame()
	{
		return m_tame;
	}

	public int GetDefensePts()
	{
		return m_defense;
	}

	public int GetAgilityPts()
	{
		return m_agility;
	}

	public bool IsDead()
	{
		return m_dead;
	}

	public void SetHP(int hp)
	{
		m_hp = hp;
		// Death is worked out from hp alone: SetHP(0) marks the character dead, and SetHP(5)
		// clears a dead flag set earlier by Set or SetDead.
		m_dead = hp <= 0;
	}

	public void SetMP(int mp)
	{
		m_mp = mp;
	}

	public void SetStatus(long status)
	{
		m_status = status;
	}

	public void SetTame(int tame)
	{
		m_tame = tame;
	}

	public void SetDefensePts(int pts)
	{
		m_defense = pts;
	}

	/// <summary>
	/// Changes only the flag and leaves HP as it is; a later SetHP overrides it.
	/// </summary>
	public void SetDead(bool dead)
	{
		m_dead = dead;
	}
}
