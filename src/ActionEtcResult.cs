/// <summary>
/// Collects the side results of one battle action: tension changes, item-use and item-gain lists,
/// gold, team-technique counters and the actor's status. Initialize resets every field and marks
/// each list slot with id -1. UseItem and GetItem append to fixed arrays and advance their counts,
/// and GetGold accumulates.
/// </summary>
public class ActionEtcResult
{
	public ActionEtcResult()
	{
		this.Initialize();
	}

	/// <summary>
	/// Appends at m_UseItemNum. Once 32 entries are stored, further calls log a message and drop
	/// the item.
	/// </summary>
	public void UseItem(int id, int who, int pos)
	{
		if (this.m_UseItemNum >= ActionEtcResult.USE_ITEM_MAX)
		{
			BattleDebug.Log("これ以上消費アイテムを登録できません");
			return;
		}
		this.m_UseItem[this.m_UseItemNum].id = id;
		this.m_UseItem[this.m_UseItemNum].who = who;
		this.m_UseItem[this.m_UseItemNum].pos = pos;
		this.m_UseItemNum++;
	}

	/// <summary>
	/// The capacity check comes first, so a full list logs even when item_no is 0 or less.
	/// Otherwise non-positive item numbers are ignored without logging.
	/// </summary>
	public void GetItem(int item_no, int t_uid)
	{
		if (this.m_GetItemNum >= ActionEtcResult.GET_ITEM_MAX)
		{
			BattleDebug.Log("これ以上入手アイテムを登録できません");
			return;
		}
		if (item_no <= 0)
		{
			return;
		}
		this.m_GetItem[this.m_GetItemNum].id = item_no;
		this.m_GetItem[this.m_GetItemNum].target_unit_id = t_uid;
		this.m_GetItemNum++;
	}

	/// <summary>
	/// Adds rather than replaces, so several gains within one action sum until Initialize clears
	/// the total.
	/// </summary>
	public void GetGold(int gold)
	{
		this.m_GetGold += gold;
	}

	/// <summary>
	/// Counts return to zero and every slot is cleared as well, so stale entries past a count read
	/// as id -1.
	/// </summary>
	public void Initialize()
	{
		this.m_AddTensionChild = 0f;
		this.m_AddTensionMother = 0;
		this.m_HittedTameLevel = 0;
		this.m_SuperHighTension = false;
		this.m_EffectiveAction = 0;
		this.m_UseItemNum = 0;
		this.m_ActionFlag = false;
		this.m_OdokasuReaction = THREATEN.NONE;
		this.m_CallTeamSuccess = false;
		this.m_GetItemNum = 0;
		this.m_GetGold = 0;
		this.m_reserved_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_UNKNOWN;
		this.m_TeamTechNum = 0;
		this.m_TeamTechCnt = 0;
		this.m_ActorStatus = BTL_CHECK_ACTSTS.OK;
		this.m_ActorEndState = BTL_END_STAT.NONE;
		for (int i = 0; i < this.m_GetItem.Length; i++)
		{
			this.m_GetItem[i].Clear();
		}
		for (int j = 0; j < this.m_UseItem.Length; j++)
		{
			this.m_UseItem[j].Clear();
		}
	}

	/// <summary>
	/// Bounds UseItem. Keep it equal to the m_UseItem array size, which is written as a literal.
	/// </summary>
	public const int USE_ITEM_MAX = 32;

	/// <summary>
	/// Bounds GetItem. Keep it equal to the m_GetItem array size.
	/// </summary>
	public const int GET_ITEM_MAX = 16;

	public float m_AddTensionChild;

	public int m_AddTensionMother;

	public int m_HittedTameLevel;

	public bool m_SuperHighTension;

	public int m_EffectiveAction;

	public bool m_ActionFlag;

	public BTL_CHECK_ACTSTS m_ActorStatus;

	public BTL_END_STAT m_ActorEndState;

	public THREATEN m_OdokasuReaction;

	public ActionEtcResult.USE_ITEM[] m_UseItem = new ActionEtcResult.USE_ITEM[32];

	public int m_UseItemNum;

	public ActionEtcResult.GET_ITEM[] m_GetItem = new ActionEtcResult.GET_ITEM[16];

	public int m_GetItemNum;

	public int m_GetGold;

	public bool m_CallTeamSuccess;

	public dq_dat_def.RESERVED_RESULT_E m_reserved_result;

	public int m_TeamTechNum;

	public int m_TeamTechCnt;

	public struct USE_ITEM
	{
		public void Clear()
		{
			this.id = -1;
			this.who = 0;
			this.pos = 0;
		}

		public int id;

		public int who;

		public int pos;
	}

	public struct GET_ITEM
	{
		public void Clear()
		{
			this.id = -1;
			this.target_unit_id = -1;
		}

		public int id;

		public int target_unit_id;
	}
}
