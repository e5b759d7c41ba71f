/// <summary>
/// Carries the per-target context for an action. This covers where the current target sits in its
/// group, counter-attack data, spell reflection, effect counts, used MP, the threaten reaction,
/// steal results, team-technique progress, an equip item number and a kaishin flag. Callers set the
/// counters while iterating targets and read them back through the Is* helpers to detect the first
/// or last target or team-technique step. CreateCounterInfo rewrites the group fields for a
/// single-target counter, and ActCalcInfo calls it on its own counter copy.
/// </summary>
public class BTL_EXTRA_INFO : CppClass
{
	/// <summary>
	/// The defaults describe one target acted on once with nothing stolen. m_CounterActorUnitID and
	/// m_CounterActorInfo keep their language defaults of 0 and null.
	/// </summary>
	public BTL_EXTRA_INFO()
	{
		this.m_GroupNum = 1;
		this.m_GroupOffset = 0;
		this.m_GroupActNum = 1;
		this.m_GroupActCnt = 0;
		this.m_CounterFlag = false;
		this.m_SpellReflect = false;
		this.m_EffectiveCnt = 0;
		this.m_UsedMp = 0;
		this.m_threaten = THREATEN.NONE;
		this.m_CounterActorID = -1;
		this.InitStealInfo();
		this.m_TeamTechNum = 0;
		this.m_TeamTechCnt = 0;
		this.m_EquipItemNo = -1;
		this.m_KaishinFlag = false;
	}

	public int GetTargetGroupNum()
	{
		return this.m_GroupNum;
	}

	public int GetTargetGroupOffset()
	{
		return this.m_GroupOffset;
	}

	public int GetGroupActNum()
	{
		return this.m_GroupActNum;
	}

	public int GetGroupActCnt()
	{
		return this.m_GroupActCnt;
	}

	public int GetTeamTechNum()
	{
		return this.m_TeamTechNum;
	}

	public int GetTeamTechCnt()
	{
		return this.m_TeamTechCnt;
	}

	public bool GetCounterFlag()
	{
		return this.m_CounterFlag;
	}

	public int GetCounterActorID()
	{
		return this.m_CounterActorID;
	}

	public int GetCounterActorUnitID()
	{
		return this.m_CounterActorUnitID;
	}

	public BTL_TARGET_INFO GetCounterActorInfo()
	{
		return this.m_CounterActorInfo;
	}

	public bool GetSpellReflect()
	{
		return this.m_SpellReflect;
	}

	public bool IsEffectiveAction()
	{
		return this.m_EffectiveCnt > 0;
	}

	public int GetEffectiveActionCnt()
	{
		return this.m_EffectiveCnt;
	}

	public bool GetKaishinFlag()
	{
		return this.m_KaishinFlag;
	}

	/// <summary>
	/// Uses the same test as IsFirstTarget: both check m_GroupActCnt against zero.
	/// </summary>
	public bool IsFirstAction()
	{
		return this.m_GroupActCnt == 0;
	}

	public bool IsFirstTarget()
	{
		return this.m_GroupActCnt == 0;
	}

	/// <summary>
	/// Counting is zero-based. With m_GroupActNum at 3, the count runs 0, 1, 2 and only 2 is the
	/// last.
	/// </summary>
	public bool IsLastTarget()
	{
		return this.m_GroupActCnt == this.m_GroupActNum - 1;
	}

	/// <summary>
	/// A tech total of 0 means no team technique, so this and IsLastTechAct are both false. With a
	/// total of 3, count 0 is first and count 2 is last.
	/// </summary>
	public bool IsFirstTechAct()
	{
		return this.m_TeamTechNum != 0 && this.m_TeamTechCnt == 0;
	}

	public bool IsLastTechAct()
	{
		return this.m_TeamTechNum != 0 && this.m_TeamTechCnt == this.m_TeamTechNum - 1;
	}

	public int GetUsedMP()
	{
		return this.m_UsedMp;
	}

	public THREATEN GetOdokasuReaction()
	{
		return this.m_threaten;
	}

	/// <summary>
	/// Returns the item number and writes the victim's unit id through t_uid. After InitStealInfo
	/// these are 0 and -1.
	/// </summary>
	public int GetStealItemNo(ref int t_uid)
	{
		t_uid = this.m_StealTargetUid;
		return this.m_StealItemNo;
	}

	public int GetStealGold()
	{
		return this.m_StealGold;
	}

	public int GetEquipItemNo()
	{
		return this.m_EquipItemNo;
	}

	public void SetGroupNum(int total_num)
	{
		this.m_GroupNum = total_num;
	}

	public void SetGroupOffset(int ofs)
	{
		this.m_GroupOffset = ofs;
	}

	public void SetGroupActNum(int num)
	{
		this.m_GroupActNum = num;
	}

	public void SetGroupActCnt(int cnt)
	{
		this.m_GroupActCnt = cnt;
	}

	public void SetCounterFlag(bool flag)
	{
		this.m_CounterFlag = flag;
	}

	public void SetCounterActorID(int id)
	{
		this.m_CounterActorID = id;
	}

	public void SetCounterActorUnitID(int id)
	{
		this.m_CounterActorUnitID = id;
	}

	public void SetCounterActorInfo(BTL_TARGET_INFO info)
	{
		this.m_CounterActorInfo = info;
	}

	public void SetEffectiveCnt(int cnt)
	{
		this.m_EffectiveCnt = cnt;
	}

	/// <summary>
	/// IsEffectiveAction reports true once this running total is above zero.
	/// </summary>
	public void AddEffectiveCnt(int add)
	{
		this.m_EffectiveCnt += add;
	}

	public void SetUsedMP(int mp)
	{
		this.m_UsedMp = mp;
	}

	public void SetSpellReflect(bool flag)
	{
		this.m_SpellReflect = flag;
	}

	public void SetEquipItemNo(int no)
	{
		this.m_EquipItemNo = no;
	}

	/// <summary>
	/// -1 is also the value the constructor sets.
	/// </summary>
	public void ResetEquipItemNo()
	{
		this.SetEquipItemNo(-1);
	}

	public void SetKaishinFlag(bool flag)
	{
		this.m_KaishinFlag = flag;
	}

	/// <summary>
	/// Turns the action into a single target hit once, so IsFirstTarget and IsLastTarget both hold,
	/// and raises the counter flag.
	/// </summary>
	public void CreateCounterInfo()
	{
		this.SetGroupNum(1);
		this.SetGroupActNum(1);
		this.SetGroupOffset(0);
		this.SetGroupActCnt(0);
		this.SetCounterFlag(true);
	}

	public void SetOdokasuReaction(THREATEN o)
	{
		this.m_threaten = o;
	}

	public void InitStealInfo()
	{
		this.m_StealItemNo = 0;
		this.m_StealGold = 0;
		this.m_StealTargetUid = -1;
	}

	public void StealItemNo(int no, int t_uid)
	{
		this.m_StealItemNo = no;
		this.m_StealTargetUid = t_uid;
	}

	/// <summary>
	/// Overwrites the amount; repeated calls do not add to it.
	/// </summary>
	public void StealGold(int gold)
	{
		this.m_StealGold = gold;
	}

	/// <summary>
	/// The arguments come in the order count then total, the reverse of the assignment order here.
	/// </summary>
	public void SetTeamTechInfo(int cnt, int num)
	{
		this.m_TeamTechNum = num;
		this.m_TeamTechCnt = cnt;
	}

	protected int m_GroupNum;

	protected int m_GroupOffset;

	protected int m_GroupActNum;

	protected int m_GroupActCnt;

	protected bool m_CounterFlag;

	protected bool m_SpellReflect;

	protected int m_CounterActorID;

	protected int m_CounterActorUnitID;

	protected BTL_TARGET_INFO m_CounterActorInfo;

	protected int m_EffectiveCnt;

	protected int m_UsedMp;

	protected THREATEN m_threaten;

	protected int m_StealItemNo;

	protected int m_StealTargetUid;

	protected int m_StealGold;

	protected int m_TeamTechNum;

	protected int m_TeamTechCnt;

	protected int m_EquipItemNo;

	protected bool m_KaishinFlag;
}
