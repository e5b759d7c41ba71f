/// <summary>
/// Helpers of the command menus: which monsters the battle command's cursor points at (they are
/// lit while chosen).
/// </summary>
public static class dq_menu_sub
{
	/// <summary>One flag per monster slot (scene id 128 + i).</summary>
	public static bool[] DQBattle_TargetFlag = new bool[16];

	public static void Init_DQBattle_TargetFlag()
	{
		for (int i = 0; i < DQBattle_TargetFlag.Length; i++) {
			DQBattle_TargetFlag[i] = false;
		}
	}

	// ---- The field item commands: curses and the commands an item offers ----

	/// <summary>Whose curse is asked about: the item's own, or the item as a member wears it (the hero is not bound by curses).</summary>
	public enum CHK_CURSE
	{
		ITEM,
		PLAYER,
	}

	/// <summary>The commands the item command window offers, in its rows' order.</summary>
	public enum DQ_FLDCMD_ITEMCOMMAND
	{
		ITEMCMD_USE,
		ITEMCMD_TRANSFER,
		ITEMCMD_EQUIP,
		ITEMCMD_REMOVE,
		ITEMCMD_DISCARD,
		ITEMCMD_NOTHING,
	}

	/// <summary>True when the item is cursed (item bit 1); asked for a member (PLAYER), not for the hero (unit 0).</summary>
	public static bool IsCheckItemCurse(CHK_CURSE mode, int chara_id, int item_no)
	{
		if (item_no <= 0 || itemdata.IsCheckItemBit(item_no, 1) == 0) {
			return false;
		}
		return mode == CHK_CURSE.ITEM || chara_id != 0;
	}

	/// <summary>True when the piece at a member's place is worn and its curse binds the member.</summary>
	public static bool check_curse_equip(int chara_id, int pos)
	{
		if (chara_id < 0 || chara_id == CPartyItemData.HUKURO_ID) {
			return false;
		}
		CPartyItemData item = dq_main.SaveData.UserData.PartyItemData;
		if (item.CheckEquipListNo(chara_id, pos) == 0) {
			return false;
		}
		return IsCheckItemCurse(CHK_CURSE.PLAYER, chara_id, item.GetItemListNo(chara_id, pos));
	}

	/// <summary>
	/// The commands the item at a holder's place offers, a row each (the rest NOTHING): use, hand
	/// over, equip or take off (a piece the holder can wear; the bag's cannot be worn), discard.
	/// Returns how many.
	/// </summary>
	public static int check_equip_statusMesNo(int chara_id, int pos, int mode, ref DQ_FLDCMD_ITEMCOMMAND[] commands)
	{
		CPartyItemData item = dq_main.SaveData.UserData.PartyItemData;
		int item_no = item.GetItemListNo(chara_id, pos);
		int num = 0;
		for (int i = 0; i < commands.Length; i++) {
			commands[i] = DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_NOTHING;
		}
		if (item_no <= 0) {
			return 0;
		}
		commands[num++] = DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_USE;
		commands[num++] = DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_TRANSFER;
		if (chara_id != CPartyItemData.HUKURO_ID && itemdata.CheckEquipItemChara(item_no, chara_id) != 0) {
			commands[num++] = (item.CheckEquipListNo(chara_id, pos) != 0) ? DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_REMOVE : DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_EQUIP;
		}
		commands[num++] = DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_DISCARD;
		return num;
	}
}
