/// <summary>
/// Wraps one action's table entry and answers questions about it: effect kind, damage or heal type,
/// magic sort and type, status changes, flag bits, targeting and parameters. SetActionData looks
/// the entry up through btl_act and stores both the id and the entry. Until a lookup succeeds,
/// m_ActionData is null and any accessor that reads it would throw. Status, escape, self-destruct
/// and magic-sort questions are forwarded to btl_act with this action's effect type or id.
/// </summary>
public class CActionData
{
	public CActionData()
	{
		this.m_ActionID = ACTION_LIST_E.NULL;
		this.m_ActionData = null;
	}

	public int GetUseMP()
	{
		uint usedMP = this.m_ActionData.usedMP;
		return (int)usedMP;
	}

	public MAGIC_SORT GetMagicSort()
	{
		return this.m_ActionData.magicSort;
	}

	public MAGIC_TYPE GetMagicType()
	{
		return this.m_ActionData.magicType;
	}

	public bool IsDamageAction()
	{
		return this.m_ActionData.effectType == ACTION_EFFECT_E.DAMAGE;
	}

	public bool IsHealAction()
	{
		// Both partial and full heal effects count here. IsHealFullAction checks only the full
		// one.
		return this.m_ActionData.effectType == ACTION_EFFECT_E.KAIFUKU || this.m_ActionData.effectType == ACTION_EFFECT_E.ZENKAIFUKU;
	}

	public bool IsHealFullAction()
	{
		return this.m_ActionData.effectType == ACTION_EFFECT_E.ZENKAIFUKU;
	}

	public bool IsMpDamageAction()
	{
		return this.m_ActionData.effectType == ACTION_EFFECT_E.MP_SUB;
	}

	public bool IsMpHealAction()
	{
		return this.m_ActionData.effectType == ACTION_EFFECT_E.MP_ADD;
	}

	public ACTION_DAMAGE_E GetDamageType()
	{
		return this.m_ActionData.damageType;
	}

	public MAGIC_SORT GetModStatusKind()
	{
		return this.GetMagicSort();
	}

	public MAGIC_TYPE GetModStatusType()
	{
		return this.GetMagicType();
	}

	/// <summary>
	/// Tries status-on first and checks status-off only if that fails. The looked-up id and flags
	/// are discarded.
	/// </summary>
	public bool IsStatusOnOffAction()
	{
		int num = 0;
		long num2 = 0L;
		if (!this.IsStatusOnAction(ref num))
		{
			return this.IsStatusOffAction(ref num2);
		}
		return true;
	}

	public bool IsStatusOnAction(ref int stat_id)
	{
		// An id of 0 or below from btl_act means the effect applies no status.
		stat_id = btl_act.bactGetChangeStatusID(this.GetEffectType());
		return stat_id > 0;
	}

	public bool IsChangeParamAction(ref int chg_def, ref int chg_agi)
	{
		return btl_act.bactChangeStatusParam(this.GetEffectType(), out chg_def, out chg_agi);
	}

	public bool IsStatusOffAction(ref long status)
	{
		// Non-zero status bits mean the effect removes some status.
		status = btl_act.bactGetStatusOffFlag(this.GetEffectType());
		return status != 0L;
	}

	public bool IsDeathAction()
	{
		return this.m_ActionData.effectType == ACTION_EFFECT_E.SOKUSHI;
	}

	public bool IsRevivalAction()
	{
		return this.m_ActionData.effectType == ACTION_EFFECT_E.FUKKATSU;
	}

	/// <summary>
	/// Non-revival actions give 0 and 0. Other revival actions give 1 and 1, except ZAORAL, whose
	/// chance and HP rate come from btl_calc.
	/// </summary>
	public void GetRevivalActionParam(out float prob, out float hp_rate)
	{
		prob = 0f;
		hp_rate = 0f;
		if (!this.IsRevivalAction())
		{
			return;
		}
		prob = 1f;
		hp_rate = 1f;
		if (this.GetActionID() == ACTION_LIST_E.ZAORAL)
		{
			btl_calc.bcalcGetZaoraruProbHpRate(out prob, out hp_rate);
		}
	}

	public bool IsCallFamilyAction()
	{
		return this.m_ActionData.effectType == ACTION_EFFECT_E.DOUSHU_NAKAMA_YOBI;
	}

	public bool IsCallFriendAction()
	{
		return this.m_ActionData.effectType == ACTION_EFFECT_E.ISHU_NAKAMA_YOBI;
	}

	public bool IsMetamorphoseAction()
	{
		return this.m_ActionData.effectType == ACTION_EFFECT_E.PARAMETER_HENKA;
	}

	public bool IsEscapeAction()
	{
		return btl_act.bactIsEscapeAction(this.GetActionID());
	}

	public bool IsSpecialItemAction()
	{
		// Matches only an actionType of 3 combined with no effect type.
		return (sbyte)this.m_ActionData.actionType == 3 && this.m_ActionData.effectType == ACTION_EFFECT_E.NONE;
	}

	public bool IsSeedItem()
	{
		// Always returns false.
		return false;
	}

	public bool IsZibakuAction()
	{
		return btl_act.bactIsZibakuAction(this.GetActionID());
	}

	public bool CheckEffectFlag(uint bit_flag)
	{
		return (this.m_ActionData.effect_flags & bit_flag) != 0u;
	}

	public ACTION_EFFECT_E GetEffectType()
	{
		return this.m_ActionData.effectType;
	}

	public ACTION_SUBEFFECT_E GetSubEffect()
	{
		return this.m_ActionData.subEffectType;
	}

	public bool CheckWeaponEffect(uint bit)
	{
		return this.CheckEffectFlag(bit);
	}

	public bool CheckRadiusFlag(ACTION_RADIUS bit)
	{
		return (this.m_ActionData.actionRadius & bit) != 0;
	}

	/// <summary>
	/// Picks the battle or the field consume flag according to is_battle and tests that bit.
	/// </summary>
	public bool NoEffectNotUse(bool is_battle)
	{
		if (is_battle)
		{
			return this.CheckRadiusFlag(ACTION_RADIUS.CONSUME_ON_BATTLE);
		}
		return this.CheckRadiusFlag(ACTION_RADIUS.CONSUME_ON_FIELD);
	}

	public bool CheckMiscFlag(uint bit_flag)
	{
		return (this.m_ActionData.misc_flags & bit_flag) != 0u;
	}

	public ACTION_TAME GetTameEffect()
	{
		return this.m_ActionData.tameEffecive;
	}

	public bool CheckTameBitInfo(uint bit)
	{
		return (this.m_ActionData.tameBit & bit) != 0u;
	}

	public bool CheckMagicSortBit(uint check_bit)
	{
		return btl_act.bactCheckMagicSortBit(this.GetMagicSort(), check_bit);
	}

	/// <summary>
	/// Only indexes 0 to 3 are read; any other index returns -1.
	/// </summary>
	public int GetGeneralParameter(int parameter_no)
	{
		if (parameter_no < 0 || parameter_no >= 4)
		{
			return -1;
		}
		return (int)this.m_ActionData.general_parameter[parameter_no];
	}

	public TARGET_SELECT GetTargetSelectType()
	{
		return this.m_ActionData.selectType;
	}

	public ACTION_LIST_E GetActionID()
	{
		return this.m_ActionID;
	}

	/// <summary>
	/// A failed lookup returns early and keeps the previous id and data.
	/// </summary>
	public void SetActionData(ACTION_LIST_E act_id)
	{
		ACTION_DATA actionData = btl_act.bactGetActionData(act_id);
		if (!actionData)
		{
			return;
		}
		this.m_ActionID = act_id;
		this.m_ActionData = actionData;
	}

	public ACTION_DATA GetActionData()
	{
		return this.m_ActionData;
	}

	protected ACTION_LIST_E m_ActionID;

	protected ACTION_DATA m_ActionData;
}
