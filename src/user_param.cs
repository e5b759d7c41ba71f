/// <summary>
/// Party-wide helpers over the save in play: party size, the first member still standing, gold,
/// healing, cursed equipment and the equip slot of an item.
/// </summary>
public static class user_param
{
	const int HEAL_HP		= 1;
	const int HEAL_MP		= 2;
	const int HEAL_STATUS	= 4;

	static CUserData UserData
	{
		get { return dq_main.SaveData.UserData; }
	}

	/// <summary>How many members the party order holds.</summary>
	public static int CheckNowPartyExistNum()
	{
		return CheckPartyExistNumOnSaveData(dq_main.SaveData);
	}

	public static int CheckPartyExistNumOnSaveData(CDqSaveData save_data)
	{
		int num = 0;
		for (int i = 0; i < CUserData.PARTY_NUM; i++) {
			if (save_data.UserData.GetPartyOrder(i) >= 0) {
				num++;
			}
		}
		return num;
	}

	/// <summary>The unit id at a place of the party order (mode 0: every member), -1 if empty.</summary>
	public static int GetPartyCharaID(int order, int mode)
	{
		return UserData.GetPartyOrder(order);
	}

	/// <summary>The first member in party order with HP left; the party's first when all are down.</summary>
	public static int GetPartyLiveTop()
	{
		CUserData user = UserData;
		for (int i = 0; i < CUserData.PARTY_NUM; i++) {
			int unit_id = user.GetPartyOrder(i);
			if (unit_id >= 0 && user.GetHp(unit_id, GETUSER_PARAM.GETUSER_PARAM_NOW) > 0) {
				return unit_id;
			}
		}
		return user.GetPartyOrder(0);
	}

	public static int GetPartyMoney()
	{
		return UserData.Money;
	}

	/// <summary>Heals every party member: flag 1 full HP, 2 full MP, 4 clears all status bits.</summary>
	public static void HealPartyAllParamAll(int flag)
	{
		CUserData user = UserData;
		for (int i = 0; i < CUserData.PARTY_NUM; i++) {
			int unit_id = user.GetPartyOrder(i);
			if (unit_id < 0) {
				continue;
			}
			DQ_PERSON_STATUS_PARAM param = user.GetUnitParamCharaID(unit_id);
			if ((flag & HEAL_HP) != 0) {
				param.SetHp(user.GetHpMax(unit_id), user.GetHpMaxDiff(unit_id));
			}
			if ((flag & HEAL_MP) != 0) {
				param.SetMp(user.GetMpMax(unit_id), user.GetMpMaxDiff(unit_id));
			}
			if ((flag & HEAL_STATUS) != 0) {
				param.SetState(0);
			}
		}
	}

	/// <summary>The equip slot (EQUIP_ITEM) an item goes in, -1 for items that are not equipment.</summary>
	public static int equip_type_convert2(int item_no)
	{
		switch ((ITEMTYPE)itemdata.GetItemType(item_no)) {
		case ITEMTYPE.ITEMTYPE_WEP:		return (int)EQUIP_ITEM.EQUIP_ITEM_WEAPON;
		case ITEMTYPE.ITEMTYPE_DRESS:	return (int)EQUIP_ITEM.EQUIP_ITEM_DRESS;
		case ITEMTYPE.ITEMTYPE_SHIELD:	return (int)EQUIP_ITEM.EQUIP_ITEM_SHIELD;
		case ITEMTYPE.ITEMTYPE_HEAD:	return (int)EQUIP_ITEM.EQUIP_ITEM_HAT;
		case ITEMTYPE.ITEMTYPE_ACCES:	return (int)EQUIP_ITEM.EQUIP_ITEM_ACCES;
		default:						return -1;
		}
	}

	/// <summary>
	/// Non-zero when the member's equipment in a slot is cursed. index counts equipped pieces of
	/// that slot; a member wears one per slot, so only 0 can match.
	/// </summary>
	public static int NowCurseEquip(int unit_id, EQUIP_ITEM slot, int index)
	{
		if (index != 0) {
			return 0;
		}
		int item_no = UserData.GetNowEquipNo(unit_id, (int)slot);
		if (item_no <= 0) {
			return 0;
		}
		return itemdata.IsCheckItemBit(item_no, 1);
	}

	/// <summary>How many of the member's equipped pieces are cursed.</summary>
	public static int NowCurseEquipAll(int unit_id)
	{
		int num = 0;
		for (int i = 0; i < (int)EQUIP_ITEM.EQUIP_ITEM_MAX; i++) {
			if (NowCurseEquip(unit_id, (EQUIP_ITEM)i, 0) != 0) {
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// The actions a character can choose from, for the player AI: action_id[0] is the normal
	/// attack; use_item_no and use_have_item_no name the item an action comes from (-1 none).
	/// </summary>
	public class DQ_AI_PARAM
	{
		public const int ACTION_MAX = 64;

		public int[]	action_id			= new int[ACTION_MAX];
		public int		action_num;
		public int[]	use_item_no			= new int[ACTION_MAX];
		public int[]	use_have_item_no	= new int[ACTION_MAX];

		public void Clear()
		{
			action_num = 0;
		}

		/// <summary>Adds an action unless it is there already (for the same item) or the list is full.</summary>
		public void Add(int act_id, int item_no)
		{
			for (int i = 0; i < action_num; i++) {
				if (action_id[i] == act_id && use_item_no[i] == item_no) {
					return;
				}
			}
			if (action_num >= ACTION_MAX) {
				return;
			}
			action_id[action_num] = act_id;
			use_item_no[action_num] = item_no;
			use_have_item_no[action_num] = item_no;
			action_num++;
		}
	}

	/// <summary>
	/// Fills param with what a party member (scene id = unit id) can do in battle (is_battle) or
	/// in the field: the normal attack and guard, what it has learnt by level and skill points
	/// (player_grow's learning table), and the actions of the items it carries (item_who -1) or
	/// that another member (0 to 3) or the bag (4) carries.
	/// </summary>
	public static void GetPlayerAiActionParam(int scene_id, DQ_AI_PARAM param, int item_who, bool is_battle)
	{
		param.Clear();
		int unit_id = scene_id;
		if (unit_id < 0 || CUserData.UNIT_NUM <= unit_id) {
			return;
		}
		if (is_battle) {
			param.Add((int)ACTION_LIST_E.ATTACK, -1);
			param.Add((int)ACTION_LIST_E.GUARD, -1);
		}
		ACTION_RADIUS radius = is_battle ? ACTION_RADIUS.BATTLE : ACTION_RADIUS.FIELD;
		int[] learnt = new int[DQ_AI_PARAM.ACTION_MAX];
		int learnt_num = player_grow.GetLearntActionList(unit_id, learnt);
		for (int i = 0; i < learnt_num; i++) {
			ACTION_DATA data = btl_act.bactGetActionData((ACTION_LIST_E)learnt[i]);
			if (data != null && (data.actionRadius & radius) != 0) {
				param.Add(learnt[i], -1);
			}
		}
		int who = (item_who < 0) ? unit_id : item_who;
		int pos_max = (who == CPartyItemData.HUKURO_ID) ? CPartyItemData.HUKURO_ITEM_MAX : CPartyItemData.PERSON_ITEM_MAX;
		for (int pos = 0; pos < pos_max; pos++) {
			int item_no = UserData.PartyItemData.GetItemListNo(who, pos);
			if (item_no <= 0) {
				continue;
			}
			int act_id = is_battle ? itemdata.GetActionBattleID(item_no) : itemdata.GetActionNormalID(item_no);
			if (act_id > 0) {
				param.Add(act_id, item_no);
			}
		}
	}
}
