using System.Collections.Generic;

/// <summary>
/// The party in the save: the party order (four places), each member's status, names, gold in
/// hand and in the bank, the items (PartyItemData), how often each item was sold and which items
/// were ever obtained. Initialize makes a new adventure's party from Data/param/newgame.txt.
/// </summary>
[System.Serializable]
public class CUserData : CppClass
{
	public enum UNIT_ID_NO
	{
		UNIT_ID_0	= 0,
		UNIT_ID_1,
		UNIT_ID_2,
		UNIT_ID_3,
		UNIT_ID_MAX,
	}

	public const int PARTY_NUM		= 4;
	public const int UNIT_NUM		= (int)UNIT_ID_NO.UNIT_ID_MAX;
	public const int MONEY_MAX		= 99999999;
	const int SELL_COUNT_MAX		= 65535;
	const string NEWGAME_FILE		= "param/newgame.txt";

	// Order of GetCharaParam's values after the five base parameters.
	const int PARAM_ATTACK			= 5;
	const int PARAM_DEFENCE			= 6;

	// For each CharaParamType value: the base parameter and the equip effect slot it adds.
	static readonly int[] KIND_PARAM	= { 0, 1, 2, 3 };
	static readonly int[] KIND_EFFECT	= { 0, 2, 1, 3 };

	sbyte[]						m_partyOrder	= { -1, -1, -1, -1 };		// PARTY_NUM places, empty
	DQ_PERSON_STATUS_PARAM[]	m_person		= NewPerson();
	string[]					m_name			= new string[UNIT_NUM];
	int							m_money;
	int							m_bankMoney;
	CPartyItemData				m_partyItemData	= new CPartyItemData();
	ushort[]					m_sellCount		= new ushort[itemdata.ITEM_NUM];
	uint[]						m_gotItemBit	= new uint[itemdata.ITEM_NUM / 32];

	static DQ_PERSON_STATUS_PARAM[] NewPerson()
	{
		DQ_PERSON_STATUS_PARAM[] list = new DQ_PERSON_STATUS_PARAM[UNIT_NUM];
		for (int i = 0; i < UNIT_NUM; i++) {
			list[i] = new DQ_PERSON_STATUS_PARAM();
		}
		return list;
	}

	public int Money
	{
		get { return m_money; }
		set { m_money = value; }
	}

	public int BankMoney
	{
		get { return m_bankMoney; }
		set { m_bankMoney = value; }
	}

	public CPartyItemData PartyItemData
	{
		get { return m_partyItemData; }
	}

	/// <summary>The hero's name (unit 0), set by the name entry.</summary>
	public string PlayerName
	{
		get { return m_name[0]; }
		set { m_name[0] = value; }
	}

	/// <summary>A new adventure: the party, gold and items of the new-game table.</summary>
	public void Initialize()
	{
		for (int i = 0; i < PARTY_NUM; i++) {
			m_partyOrder[i] = -1;
		}
		for (int i = 0; i < UNIT_NUM; i++) {
			m_person[i].Init();
			m_name[i] = string.Empty;
		}
		m_money = 0;
		m_bankMoney = 0;
		m_partyItemData.Initialize();
		System.Array.Clear(m_sellCount, 0, m_sellCount.Length);
		Conversion.ZeroClear(m_gotItemBit);
		LoadNewGame();
	}

	void LoadNewGame()
	{
		FileBytePtr buff = null;
		int size;
		if (!@file.LoadFile2(NEWGAME_FILE, ref buff, out size)) {
			Debug.LogError("CUserData: no new-game table " + NEWGAME_FILE);
			return;
		}
		int order = 0;
		foreach (string raw in buff.GetFileString(size).Split('\n')) {
			string line = raw.TrimEnd('\r');
			if (line.Length == 0 || line[0] == '#') {
				continue;
			}
			string[] col = line.Split('\t');
			switch (col[0]) {
			case "gold":
				m_money = int.Parse(col[1]);
				m_bankMoney = int.Parse(col[2]);
				break;
			case "member": {
				int unit_id = int.Parse(col[1]);
				DQ_PERSON_STATUS_PARAM p = m_person[unit_id];
				p.level = (short)(int.Parse(col[3]) - 1);
				p.exp = (uint)player_grow.GetNextExp(unit_id, p.level);
				p.hp_max = short.Parse(col[4]);
				p.hp = p.hp_max;
				p.mp_max = short.Parse(col[5]);
				p.mp = p.mp_max;
				for (int i = 0; i < DQ_PERSON_STATUS_PARAM.CHARA_PARAM_NUM; i++) {
					p.param[i] = short.Parse(col[6 + i]);
				}
				m_name[unit_id] = col[11];
				if (col[2] == "1" && order < PARTY_NUM) {
					m_partyOrder[order++] = (sbyte)unit_id;
				}
				break;
			}
			case "item": {
				int unit_id = int.Parse(col[1]);
				short item_no = short.Parse(col[2]);
				if (m_partyItemData.GetItem(unit_id, item_no, 1) == 1 && col[3] == "1") {
					m_partyItemData.EquipItem(unit_id, m_partyItemData.CountNumChara(unit_id) - 1);
				}
				SetBitGotItem(item_no, 1);
				break;
			}
			case "bag": {
				short item_no = short.Parse(col[1]);
				m_partyItemData.GetItemHukuro(item_no, int.Parse(col[2]));
				SetBitGotItem(item_no, 1);
				break;
			}
			}
		}
	}

	public void CopyTo(CUserData other)
	{
		m_partyOrder.CopyTo(other.m_partyOrder, 0);
		for (int i = 0; i < UNIT_NUM; i++) {
			m_person[i].CopyTo(other.m_person[i]);
		}
		m_name.CopyTo(other.m_name, 0);
		other.m_money = m_money;
		other.m_bankMoney = m_bankMoney;
		m_partyItemData.CopyTo(other.m_partyItemData);
		m_sellCount.CopyTo(other.m_sellCount, 0);
		m_gotItemBit.CopyTo(other.m_gotItemBit, 0);
	}

	static bool IsUnit(int unit_id)
	{
		return 0 <= unit_id && unit_id < UNIT_NUM;
	}

	// ---- party ----

	/// <summary>
	/// The unit id at a place of the party order, -1 when the place is empty; place 4 is the bag
	/// (CPartyItemData.HUKURO_ID).
	/// </summary>
	public int GetPartyOrder(int order)
	{
		if (order == CPartyItemData.HUKURO_ID) {
			return CPartyItemData.HUKURO_ID;
		}
		if (order < 0 || PARTY_NUM <= order) {
			return -1;
		}
		return m_partyOrder[order];
	}

	public bool CheckCharaNowParty(int unit_id)
	{
		if (!IsUnit(unit_id)) {
			return false;
		}
		for (int i = 0; i < PARTY_NUM; i++) {
			if (m_partyOrder[i] == unit_id) {
				return true;
			}
		}
		return false;
	}

	/// <summary>The members in the party, one bit per unit id.</summary>
	public int CheckCharaNowPartyAll()
	{
		int bits = 0;
		for (int i = 0; i < PARTY_NUM; i++) {
			if (m_partyOrder[i] >= 0) {
				bits |= 1 << m_partyOrder[i];
			}
		}
		return bits;
	}

	public DQ_PERSON_STATUS_PARAM GetUnitParamCharaID(int unit_id)
	{
		return IsUnit(unit_id) ? m_person[unit_id] : null;
	}

	public string GetName(int unit_id)
	{
		return IsUnit(unit_id) ? m_name[unit_id] : string.Empty;
	}

	/// <summary>type 0: the stored level (0 is level 1); type 1: the level as shown.</summary>
	public int GetLevel(int unit_id, int type = 1)
	{
		if (!IsUnit(unit_id)) {
			return 0;
		}
		return m_person[unit_id].GetLevel() + (type == 1 ? 1 : 0);
	}

	// ---- HP, MP, status ----

	public int GetHp(int unit_id, GETUSER_PARAM type)
	{
		if (!IsUnit(unit_id)) {
			return 0;
		}
		return (type == GETUSER_PARAM.GETUSER_PARAM_MAX) ? GetHpMax(unit_id) : m_person[unit_id].GetHp();
	}

	public int GetMp(int unit_id, GETUSER_PARAM type)
	{
		if (!IsUnit(unit_id)) {
			return 0;
		}
		return (type == GETUSER_PARAM.GETUSER_PARAM_MAX) ? GetMpMax(unit_id) : m_person[unit_id].GetMp();
	}

	/// <summary>Current HP without the range check of GetHp.</summary>
	public int GetHpNowEasy(int unit_id)
	{
		return m_person[unit_id].hp;
	}

	/// <summary>Maximum HP: the stored maximum, capped at DQ_PERSON_STATUS_PARAM.HPMP_MAX.</summary>
	public int GetHpMax(int unit_id)
	{
		return System.Math.Min(m_person[unit_id].GetHpMax() + GetHpMaxDiff(unit_id), DQ_PERSON_STATUS_PARAM.HPMP_MAX);
	}

	public int GetMpMax(int unit_id)
	{
		return System.Math.Min(m_person[unit_id].GetMpMax() + GetMpMaxDiff(unit_id), DQ_PERSON_STATUS_PARAM.HPMP_MAX);
	}

	/// <summary>
	/// What equipment adds to the stored maximum HP; the item table's effects (attack, defence,
	/// agility, wisdom) hold no HP, so it is the sum of none.
	/// </summary>
	public int GetHpMaxDiff(int unit_id)
	{
		return 0;
	}

	public int GetMpMaxDiff(int unit_id)
	{
		return 0;
	}

	/// <summary>Adds HP, kept between 0 and the maximum.</summary>
	public void AddHp(int unit_id, int value)
	{
		if (!IsUnit(unit_id)) {
			return;
		}
		DQ_PERSON_STATUS_PARAM p = m_person[unit_id];
		p.SetHp(p.GetHp() + value, GetHpMaxDiff(unit_id));
	}

	/// <summary>
	/// How low HP is, as the font colours show it (NGUIGlobalSetting rates): 0 above the warning
	/// rate, 1 warning, 2 danger, 3 down.
	/// </summary>
	public int CheckHpRate(int unit_id)
	{
		if (!IsUnit(unit_id)) {
			return 0;
		}
		int max = GetHpMax(unit_id);
		float rate = (max > 0) ? (float)m_person[unit_id].GetHp() / max : 0.0f;
		if (rate <= NGUIGlobalSetting.HP_RATE_DEAD) {
			return 3;
		}
		if (rate <= NGUIGlobalSetting.HP_RATE_DANGER) {
			return 2;
		}
		if (rate <= NGUIGlobalSetting.HP_RATE_WARNING) {
			return 1;
		}
		return 0;
	}

	/// <summary>mode 0 clears the status bits of mask, mode 1 sets them.</summary>
	public void SetStatusInfo(int unit_id, long mask, int mode)
	{
		if (!IsUnit(unit_id)) {
			return;
		}
		m_person[unit_id].SetStatusInfo(mask, mode);
	}

	public int CheckStatusInfo(int unit_id, long mask)
	{
		if (!IsUnit(unit_id)) {
			return 0;
		}
		return m_person[unit_id].CheckStatusInfo(mask);
	}

	/// <summary>
	/// MP a spell costs this member; cost 255 means all MP left (cur_mp, or -1 when the caller
	/// passes no current MP and works it out itself).
	/// </summary>
	public int GetUseMp(int unit_id, int use_mp, int mode, int cur_mp)
	{
		if (use_mp == 255) {
			return cur_mp;
		}
		return use_mp;
	}

	const int LEARNT_ACTION_MAX = 1024;

	/// <summary>1 when the member has learnt the action (a spell or skill, player_grow's table), else 0.</summary>
	public int IsLearningSpell(int unit_id, int action_id)
	{
		int[] list = new int[LEARNT_ACTION_MAX];
		int num = player_grow.GetLearntActionList(unit_id, list);
		for (int i = 0; i < num; i++) {
			if (list[i] == action_id) {
				return 1;
			}
		}
		return 0;
	}

	// ---- parameters and skills ----

	/// <summary>
	/// The five base parameters, then attack and defence with equipment, as far as values holds.
	/// </summary>
	public void GetCharaParam(int unit_id, int[] values)
	{
		DQ_PERSON_STATUS_PARAM p = m_person[unit_id];
		for (int i = 0; i < values.Length && i < DQ_PERSON_STATUS_PARAM.CHARA_PARAM_NUM; i++) {
			values[i] = p.GetCharaParam(i);
		}
		if (values.Length > PARAM_ATTACK) {
			values[PARAM_ATTACK] = GetCharaParamOne(unit_id, CharaParamType.ATK, CharaParamType.ALL, -1);
		}
		if (values.Length > PARAM_DEFENCE) {
			values[PARAM_DEFENCE] = GetCharaParamOne(unit_id, CharaParamType.DEF, CharaParamType.ALL, -1);
		}
	}

	/// <summary>
	/// One value (CharaParamType kind): the base parameter, plus with mode ALL what the equipped
	/// items add. ex_item_no >= 0 is tried on in place of the piece of its slot (a preview).
	/// </summary>
	public int GetCharaParamOne(int unit_id, int kind, int mode, int ex_item_no)
	{
		if (!IsUnit(unit_id)) {
			return 0;
		}
		int value = m_person[unit_id].GetCharaParam(KIND_PARAM[kind]);
		if (mode != CharaParamType.ALL) {
			return value;
		}
		int[] equip = new int[CPartyItemData.EQUIP_NUM];
		m_partyItemData.GetEquipItemNoList(unit_id, equip);
		if (ex_item_no >= 0) {
			int slot = user_param.equip_type_convert2(ex_item_no);
			if (slot >= 0) {
				equip[slot] = ex_item_no;
			}
		}
		foreach (int item_no in equip) {
			if (item_no > 0) {
				value += itemdata.GetItemEffectiveValue(item_no).value[KIND_EFFECT[kind]];
			}
		}
		return System.Math.Min(value, DQ_PERSON_STATUS_PARAM.PARAM_MAX);
	}

	public int GetSkillParam(int unit_id, int no)
	{
		return m_person[unit_id].GetSkillParam(no);
	}

	public int GetSkillParam(int unit_id, eDQ_SKILL_POINT no)
	{
		return GetSkillParam(unit_id, (int)no);
	}

	public int GetRemainSkillPoint(int unit_id)
	{
		return m_person[unit_id].remain_skill_point;
	}

	public void SetRemainSkillPoint(int unit_id, int point)
	{
		m_person[unit_id].remain_skill_point = (short)point;
	}

	/// <summary>The weapon kind (itemdata weapon kind) of the member's weapon, 0 when bare-handed.</summary>
	public int CheckSwordType(int unit_id)
	{
		return itemdata.GetWepEquipType(GetNowEquipNo(unit_id, (int)EQUIP_ITEM.EQUIP_ITEM_WEAPON));
	}

	// ---- items and equipment ----

	/// <summary>Gives items to a member or the bag (4); returns how many were taken.</summary>
	public int GetItem(int who, short item_no, int num)
	{
		int added = m_partyItemData.GetItem(who, item_no, num);
		if (added > 0) {
			SetBitGotItem(item_no, 1);
		}
		return added;
	}

	public int CountNumChara(int who)
	{
		return m_partyItemData.CountNumChara(who);
	}

	public int CountNumItemNo(int who, int item_no)
	{
		return m_partyItemData.CountNumItemNo(who, item_no);
	}

	public int CheckEquipListNo(int who, int pos)
	{
		return m_partyItemData.CheckEquipListNo(who, pos);
	}

	/// <summary>The item number equipped in a slot (EQUIP_ITEM), 0 when none.</summary>
	public int GetNowEquipNo(int unit_id, int slot)
	{
		if (!IsUnit(unit_id) || slot < 0 || CPartyItemData.EQUIP_NUM <= slot) {
			return 0;
		}
		int[] equip = new int[CPartyItemData.EQUIP_NUM];
		m_partyItemData.GetEquipItemNoList(unit_id, equip);
		return equip[slot];
	}

	/// <summary>Equips the item at a place; HP and MP are then kept within the new maxima.</summary>
	public void EquipItem(int unit_id, int pos)
	{
		m_partyItemData.EquipItem(unit_id, pos);
		CheckHpMpLimit(unit_id);
	}

	/// <summary>Takes off the item at a place; with recalc HP and MP are kept within the new maxima.</summary>
	public void RemoveEquip(int unit_id, int pos, int recalc)
	{
		m_partyItemData.RemoveEquip(unit_id, pos);
		if (recalc != 0) {
			CheckHpMpLimit(unit_id);
		}
	}

	/// <summary>Takes off what is equipped in a slot (EQUIP_ITEM).</summary>
	public void RemoveEquipType(int unit_id, int slot)
	{
		int pos = m_partyItemData.GetEquipListPos(unit_id, slot);
		if (pos >= 0) {
			RemoveEquip(unit_id, pos, 1);
		}
	}

	void CheckHpMpLimit(int unit_id)
	{
		if (!IsUnit(unit_id)) {
			return;
		}
		DQ_PERSON_STATUS_PARAM p = m_person[unit_id];
		p.SetHp(p.GetHp(), GetHpMaxDiff(unit_id));
		p.SetMp(p.GetMp(), GetMpMaxDiff(unit_id));
	}

	/// <summary>The item at a member's place as a pick-up record (item, place, equipped, count 1).</summary>
	public void GetPersonItemInfoPos(int who, int pos, PICKUP_ITEMINFO info)
	{
		info.Init();
		int item_no = m_partyItemData.GetItemListNo(who, pos);
		if (item_no == 0) {
			return;
		}
		info.item_no = (short)item_no;
		info.list_pos = (short)pos;
		info.equip = (short)m_partyItemData.CheckEquipListNo(who, pos);
		info.num = (short)((who == CPartyItemData.HUKURO_ID) ? m_partyItemData.hukuro[pos].num : 1);
	}

	/// <summary>
	/// The member's items of one slot kind that the member can equip, into list (at most max);
	/// returns how many were listed.
	/// </summary>
	public int GetNowEquipableList(int unit_id, int slot, ref PICKUP_ITEMINFO[] list, int max)
	{
		int num = 0;
		if (!IsUnit(unit_id)) {
			return 0;
		}
		for (int i = 0; i < CPartyItemData.PERSON_ITEM_MAX && num < max && num < list.Length; i++) {
			int item_no = m_partyItemData.GetItemListNo(unit_id, i);
			if (item_no == 0 || user_param.equip_type_convert2(item_no) != slot) {
				continue;
			}
			if (itemdata.CheckEquipItemChara(item_no, unit_id) == 0) {
				continue;
			}
			GetPersonItemInfoPos(unit_id, i, list[num]);
			num++;
		}
		return num;
	}

	/// <summary>The same list as GetNowEquipableList, as the field item menu asks for it.</summary>
	public int GetNowEquipEnableList(int unit_id, int slot, ref PICKUP_ITEMINFO[] list, int max)
	{
		return GetNowEquipableList(unit_id, slot, ref list, max);
	}

	/// <summary>
	/// Tidies a member's places: the equipped items first in slot order, then the others in the
	/// order they were.
	/// </summary>
	public void SeiriCharaItem(int unit_id)
	{
		if (!IsUnit(unit_id)) {
			return;
		}
		CPartyItemData data = m_partyItemData;
		List<short> equipped = new List<short>();
		List<short> others = new List<short>();
		for (int slot = 0; slot < CPartyItemData.EQUIP_NUM; slot++) {
			int pos = data.GetEquipListPos(unit_id, slot);
			if (pos >= 0) {
				equipped.Add((short)data.GetItemListNo(unit_id, pos));
			}
		}
		for (int i = 0; i < CPartyItemData.PERSON_ITEM_MAX; i++) {
			int item_no = data.GetItemListNo(unit_id, i);
			if (item_no != 0 && data.CheckEquipListNo(unit_id, i) == 0) {
				others.Add((short)item_no);
			}
		}
		for (int i = 0; i < CPartyItemData.PERSON_ITEM_MAX; i++) {
			data.DeleteItemOrder(unit_id, i, 1, false);
		}
		int n = 0;
		foreach (short item_no in equipped) {
			data.GetItemOrder(unit_id, item_no, n);
			data.EquipItem(unit_id, n);
			n++;
		}
		foreach (short item_no in others) {
			data.GetItemOrder(unit_id, item_no, n++);
		}
	}

	/// <summary>
	/// Sorts the bag: type 0 by item kind (then number), 1 by item number, 2 by name.
	/// </summary>
	public void SeiriHukuro(int type)
	{
		USER_ITEM_DATA[] bag = m_partyItemData.GetItemAdrHukuro();
		m_partyItemData.PackItem(CPartyItemData.HUKURO_ID);
		List<USER_ITEM_DATA> list = new List<USER_ITEM_DATA>();
		foreach (USER_ITEM_DATA d in bag) {
			if (d.item_no != 0 && d.num > 0) {
				USER_ITEM_DATA c = new USER_ITEM_DATA();
				d.CopyTo(c);
				list.Add(c);
			}
		}
		list.Sort(delegate(USER_ITEM_DATA a, USER_ITEM_DATA b) {
			if (type == 0) {
				int ka = SortKind(a.item_no);
				int kb = SortKind(b.item_no);
				if (ka != kb) {
					return ka.CompareTo(kb);
				}
			} else if (type == 2) {
				string na = string.Empty;
				string nb = string.Empty;
				itemdata.GetItemNameString(a.item_no, ref na, 0);
				itemdata.GetItemNameString(b.item_no, ref nb, 0);
				int c = string.CompareOrdinal(na, nb);
				if (c != 0) {
					return c;
				}
			}
			return a.item_no.CompareTo(b.item_no);
		});
		for (int i = 0; i < bag.Length; i++) {
			if (i < list.Count) {
				list[i].CopyTo(bag[i]);
			} else {
				bag[i].Init();
			}
		}
	}

	/// <summary>Bag order of the kinds: usable items, weapons to accessories, then key items.</summary>
	static int SortKind(int item_no)
	{
		ITEMTYPE type = (ITEMTYPE)itemdata.GetItemType(item_no);
		switch (type) {
		case ITEMTYPE.ITEMTYPE_ITEM:		return 0;
		case ITEMTYPE.ITEMTYPE_IMPORTANT:	return 10;
		default:							return (int)type;
		}
	}

	// ---- selling and the item record ----

	public int GetSellItemCount(int item_no)
	{
		if (item_no < 0 || itemdata.ITEM_NUM <= item_no) {
			return 0;
		}
		return m_sellCount[item_no];
	}

	public void AddSellItemCount(int item_no, int num)
	{
		if (item_no < 0 || itemdata.ITEM_NUM <= item_no) {
			return;
		}
		m_sellCount[item_no] = (ushort)System.Math.Min(m_sellCount[item_no] + num, SELL_COUNT_MAX);
	}

	/// <summary>Marks (flag 1) or clears (0) the record that an item was obtained.</summary>
	public void SetBitGotItem(int item_no, int flag)
	{
		if (item_no <= 0 || itemdata.ITEM_NUM <= item_no) {
			return;
		}
		uint mask = 1u << (item_no % 32);
		if (flag != 0) {
			m_gotItemBit[item_no / 32] |= mask;
		} else {
			m_gotItemBit[item_no / 32] &= ~mask;
		}
	}

	/// <summary>True when the record says the item was obtained at some time.</summary>
	public bool GetBitGotItem(int item_no)
	{
		if (item_no <= 0 || itemdata.ITEM_NUM <= item_no) {
			return false;
		}
		return (m_gotItemBit[item_no / 32] & (1u << (item_no % 32))) != 0;
	}
}
