using System;
using System.Collections.Generic;

/// <summary>
/// The item table, read once from Data/item/itemdata.txt (tab-separated, one item a line, '#'
/// starts a comment line): number, kind, buy price, sell price, bits (1 cursed, 4 valuable,
/// 8 important), icon number, weapon kind, members who can equip it (unit digits, '-' for
/// none), attack, defence, agility, wisdom, field action, battle action, name, description.
/// </summary>
public static class itemdata
{
	public const int ITEM_NUM = 512;
	public const int ITEM_NAME_SYSTEM_NO_BASE = 10000;
	const string FILE_NAME = "item/itemdata.txt";

	public class ITEM_INFO
	{
		public int		no;
		public ITEMTYPE	type;
		public int		price;
		public int		sell;
		public int		bit;
		public int		icon;
		public int		wep_type;
		public int		equip_chara;
		public ITEM_EFFECT_VALUE effect = new ITEM_EFFECT_VALUE();
		public int		action_normal;
		public int		action_battle;
		public string	name;
		public string	comment;
	}

	static Dictionary<int, ITEM_INFO> _table;

	static Dictionary<int, ITEM_INFO> Table
	{
		get {
			if (_table == null) {
				Load();
			}
			return _table;
		}
	}

	static void Load()
	{
		_table = new Dictionary<int, ITEM_INFO>();
		FileBytePtr buff = null;
		int size;
		if (!@file.LoadFile2(FILE_NAME, ref buff, out size)) {
			Debug.LogError("itemdata: no item table " + FILE_NAME);
			return;
		}
		foreach (string raw in buff.GetFileString(size).Split('\n')) {
			string line = raw.TrimEnd('\r');
			if (line.Length == 0 || line[0] == '#') {
				continue;
			}
			string[] col = line.Split('\t');
			ITEM_INFO info = new ITEM_INFO();
			info.no				= int.Parse(col[0]);
			info.type			= (ITEMTYPE)Enum.Parse(typeof(ITEMTYPE), "ITEMTYPE_" + col[1]);
			info.price			= int.Parse(col[2]);
			info.sell			= int.Parse(col[3]);
			info.bit			= int.Parse(col[4]);
			info.icon			= int.Parse(col[5]);
			info.wep_type		= int.Parse(col[6]);
			info.equip_chara	= ParseCharaMask(col[7]);
			for (int i = 0; i < ITEM_EFFECT_VALUE.VALUE_NUM; i++) {
				info.effect.value[i] = int.Parse(col[8 + i]);
			}
			info.action_normal	= int.Parse(col[12]);
			info.action_battle	= int.Parse(col[13]);
			info.name			= col[14];
			info.comment		= col[15];
			_table[info.no] = info;
		}
	}

	/// <summary>"023" gives bits 0, 2 and 3; "-" gives none.</summary>
	static int ParseCharaMask(string s)
	{
		int mask = 0;
		foreach (char c in s) {
			if ('0' <= c && c <= '9') {
				mask |= 1 << (c - '0');
			}
		}
		return mask;
	}

	/// <summary>The table entry of an item, or null for 0 and unknown numbers.</summary>
	public static ITEM_INFO GetItemInfo(int item_no)
	{
		ITEM_INFO info;
		Table.TryGetValue(item_no, out info);
		return info;
	}

	/// <summary>The table holds one form of each name, which every mode reads.</summary>
	public static void GetItemNameString(int item_no, ref string str, int mode)
	{
		ITEM_INFO info = GetItemInfo(item_no);
		str = (info != null) ? info.name : string.Empty;
	}

	/// <summary>The table holds one description of each item, which every mode reads.</summary>
	public static void GetItemCommentString(int item_no, ref string str, int mode)
	{
		ITEM_INFO info = GetItemInfo(item_no);
		str = (info != null) ? info.comment : string.Empty;
	}

	/// <summary>
	/// The system message number of an item's name: names follow ITEM_NAME_SYSTEM_NO_BASE in item
	/// order (CtrlBuy tags an item's name as 10000 + its number).
	/// </summary>
	public static int GetItemNameSystemNo(int item_no)
	{
		return ITEM_NAME_SYSTEM_NO_BASE + item_no;
	}

	/// <summary>The ITEMTYPE value of an item (ITEMTYPE_NONE when unknown).</summary>
	public static int GetItemType(int item_no)
	{
		ITEM_INFO info = GetItemInfo(item_no);
		return (info != null) ? (int)info.type : (int)ITEMTYPE.ITEMTYPE_NONE;
	}

	public static int GetItemIconNo(int item_no)
	{
		ITEM_INFO info = GetItemInfo(item_no);
		return (info != null) ? info.icon : 0;
	}

	public static int GetWepEquipType(int item_no)
	{
		ITEM_INFO info = GetItemInfo(item_no);
		return (info != null) ? info.wep_type : 0;
	}

	public static int GetItemPrice(int item_no)
	{
		ITEM_INFO info = GetItemInfo(item_no);
		return (info != null) ? info.price : 0;
	}

	public static int GetItemSellPrice(int item_no)
	{
		ITEM_INFO info = GetItemInfo(item_no);
		return (info != null) ? info.sell : 0;
	}

	/// <summary>Non-zero when the item has any of the bits (1 cursed, 4 valuable, 8 important).</summary>
	public static int IsCheckItemBit(int item_no, int bit)
	{
		ITEM_INFO info = GetItemInfo(item_no);
		return (info != null) ? (info.bit & bit) : 0;
	}

	/// <summary>1 for equipment (weapon, armour, shield, helmet, accessory), else 0.</summary>
	public static int IsEnableEquipItem(int item_no)
	{
		switch ((ITEMTYPE)GetItemType(item_no)) {
		case ITEMTYPE.ITEMTYPE_WEP:
		case ITEMTYPE.ITEMTYPE_DRESS:
		case ITEMTYPE.ITEMTYPE_SHIELD:
		case ITEMTYPE.ITEMTYPE_HEAD:
		case ITEMTYPE.ITEMTYPE_ACCES:
			return 1;
		default:
			return 0;
		}
	}

	/// <summary>The members who can equip the item, one bit per unit id (0 for non-equipment).</summary>
	public static int IsEquipWeaponItem(int item_no)
	{
		if (IsEnableEquipItem(item_no) == 0) {
			return 0;
		}
		return GetItemInfo(item_no).equip_chara;
	}

	/// <summary>Non-zero when member cid can equip the item.</summary>
	public static int CheckEquipItemChara(int item_no, int cid)
	{
		if (cid < 0 || 31 < cid) {
			return 0;
		}
		return (IsEquipWeaponItem(item_no) >> cid) & 1;
	}

	/// <summary>A copy of the item's equip effect values (all 0 for unknown items).</summary>
	public static ITEM_EFFECT_VALUE GetItemEffectiveValue(int item_no)
	{
		ITEM_EFFECT_VALUE ret = new ITEM_EFFECT_VALUE();
		ITEM_INFO info = GetItemInfo(item_no);
		if (info != null) {
			info.effect.value.CopyTo(ret.value, 0);
		}
		return ret;
	}

	/// <summary>The action an item performs when used in the field (0 = none).</summary>
	public static int GetActionNormalID(int item_no)
	{
		ITEM_INFO info = GetItemInfo(item_no);
		return (info != null) ? info.action_normal : 0;
	}

	/// <summary>The action an item performs when used in battle (0 = none).</summary>
	public static int GetActionBattleID(int item_no)
	{
		ITEM_INFO info = GetItemInfo(item_no);
		return (info != null) ? info.action_battle : 0;
	}
}
