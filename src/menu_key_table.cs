/// <summary>
/// The key-to-handler table of the field menu's command side: each key's name, its handlers and
/// its grid. The item commands' keys (fldcmd_item) join it where their handlers are wired in.
/// </summary>
public static class menu_key_table
{
	public static void Regist(CMenuPartsCtrlIF ctrl)
	{
		// The main command row (its handlers are the item commands').
		ctrl.AddKey(new MKEY_CTRL_DEF("k_fld_main", fldcmd_item._KEY_FIELD_CMD_MAIN_INIT_RESET, fldcmd_item._KEY_FIELD_CMD_MAIN_INIT, fldcmd_item._KEY_FIELD_CMD_MAIN_SELKEY, fldcmd_item._KEY_FIELD_CMD_MAIN_LRPUSH, fldcmd_item._KEY_FIELD_CMD_MAIN_OK_2, fldcmd_item._KEY_FIELD_CMD_MAIN_CANCEL_2, null, 3, 0));

		// The item command (fldcmd_item): the holder (members 0 to 3, the bag 4), the item on its
		// board (4 by 3), the item's commands (use, hand over, equip or take off, throw away) and
		// what each of them runs.
		ctrl.AddKey(new MKEY_CTRL_DEF("k_fld_item_main", fldcmd_item._KEY_FIELD_CMD_ITEMMAINSEL_KEYINIT_RESET, fldcmd_item._KEY_FIELD_CMD_ITEMMAINSEL_KEYINIT, fldcmd_item._KEY_FIELD_CMD_ITEMMAINSEL_SELKEY, fldcmd_item._KEY_FIELD_CMD_MAIN_LRPUSH_DIFMODE, fldcmd_item._KEY_FIELD_CMD_ITEMMAINSEL_OK_2, fldcmd_item._KEY_FIELD_CMD_ITEMMAINSEL_CANCEL_2, null, 0, CPartyItemData.HUKURO_ID));
		ctrl.AddKey(new MKEY_CTRL_DEF("k_fld_itemsel", fldcmd_item._KEY_FIELD_CMD_ITEMSEL_KEYINIT_RESET, fldcmd_item._KEY_FIELD_CMD_ITEMSEL_KEYINIT, fldcmd_item._KEY_FIELD_CMD_ITEMSEL_SELKEY, fldcmd_item._KEY_FIELD_CMD_ITEMSEL_LRPUSH, fldcmd_item._KEY_FIELD_CMD_ITEMSEL_OK_2, fldcmd_item._KEY_FIELD_CMD_ITEMSEL_CANCEL_2, null, 3, 2));
		ctrl.AddKey(new MKEY_CTRL_DEF("k_fld_itemcmd", null, fldcmd_item._KEY_FIELD_CMD_ITEMCMD_KEYINIT, fldcmd_item._KEY_FIELD_CMD_ITEMCMD_SELKEY, null, fldcmd_item._KEY_FIELD_CMD_ITEMCMD_OK_2, fldcmd_item._KEY_FIELD_CMD_ITEMCMD_CANCEL_2, null, 0, 3));
		ctrl.AddKey(new MKEY_CTRL_DEF("k_fld_itemcmd_target_sel", null, fldcmd_item._KEY_FIELD_CMD_ITEMCMD_TARGETSEL_KEYINIT, fldcmd_item._KEY_FIELD_CMD_ITEMCMD_TARGETSEL_SELKEY, null, fldcmd_item._KEY_FIELD_CMD_ITEMCMD_TARGETSEL_OK_2, fldcmd_item._KEY_FIELD_CMD_ITEMCMD_TARGETSEL_CANCEL_2, null, 0, CUserData.PARTY_NUM - 1));
		ctrl.AddKey(new MKEY_CTRL_DEF("k_fld_itemcmd_use", null, fldcmd_item._KEY_FIELD_CMD_ITEMUSE_DECIDE_KEYINIT, null, null, null, null, fldcmd_item._KEY_FIELD_CMD_ITEMUSE_DECIDE_ALWAYS, 0, 0));
		ctrl.AddKey(new MKEY_CTRL_DEF("k_fld_itemcmd_equip", null, fldcmd_item._KEY_FIELD_CMD_EQUIP_KEYINIT, null, null, null, null, fldcmd_item._KEY_FIELD_CMD_EQUIP_ALWAYS, 0, 0));
		ctrl.AddKey(new MKEY_CTRL_DEF("k_fld_itemcmd_remove", null, fldcmd_item._KEY_FIELD_CMD_REMOVE_KEYINIT, null, null, null, null, fldcmd_item._KEY_FIELD_CMD_REMOVE_ALWAYS, 0, 0));
		ctrl.AddKey(new MKEY_CTRL_DEF("k_fld_trush", null, fldcmd_item._KEY_FIELD_CMD_TRUSH_KEYINIT, null, null, null, null, fldcmd_item._KEY_FIELD_CMD_TRUSH_ALWAYS, 0, 0));

		// Handing an item over: to whom (members 0 to 3, the bag 4), onto which place, and the move.
		ctrl.AddKey(new MKEY_CTRL_DEF("k_fld_itemcmd_transfer", fldcmd_item._KEY_FIELD_CMD_ITEM_TRANSFER_CHARASEL_KEYINIT_RESET, fldcmd_item._KEY_FIELD_CMD_ITEM_TRANSFER_CHARASEL_KEYINIT, fldcmd_item._KEY_FIELD_CMD_ITEM_TRANSFER_CHARASEL_SELKEY, null, fldcmd_item._KEY_FIELD_CMD_ITEM_TRANSFER_CHARASEL_OK_2, fldcmd_item._KEY_FIELD_CMD_ITEM_TRANSFER_CHARASEL_CANCEL_2, null, 0, CPartyItemData.HUKURO_ID));
		ctrl.AddKey(new MKEY_CTRL_DEF("k_field_itemcmd_transfer_possel", null, fldcmd_item._KEY_FIELD_CMD_ITEM_TRANSFER_POSSEL_KEYINIT, fldcmd_item._KEY_FIELD_CMD_ITEM_TRANSFER_POSSEL_SELKEY, null, fldcmd_item._KEY_FIELD_CMD_ITEM_TRANSFER_POSSEL_OK_2, fldcmd_item._KEY_FIELD_CMD_ITEM_TRANSFER_POSSEL_CANCEL_2, null, 3, 2));
		ctrl.AddKey(new MKEY_CTRL_DEF("k_field_itemcmd_transfer_exe", null, fldcmd_item._KEY_FIELD_CMD_ITEM_TRANSFER_EXE_KEYINIT, null, null, null, null, fldcmd_item._KEY_FIELD_CMD_ITEM_TRANSFER_EXE_ALWAYS, 0, 0));

		// The bag's commands (look in, tidy the members' items, sort) and the sorts.
		ctrl.AddKey(new MKEY_CTRL_DEF("k_fld_item_hukurocmd_select", null, fldcmd_item._KEY_FIELD_CMD_HUKUROCMD_KEYINIT, fldcmd_item._KEY_FIELD_CMD_HUKUROCMD_SELKEY, null, fldcmd_item._KEY_FIELD_CMD_HUKUROCMD_OK_2, fldcmd_item._KEY_FIELD_CMD_HUKUROCMD_CANCEL_2, null, 0, (short)fldcmd_item.HUKUROCMD.SORT_BAG));
		ctrl.AddKey(new MKEY_CTRL_DEF("k_fld_item_hukuroseiri_select", null, fldcmd_item._KEY_FIELD_CMD_HUKURO_SEIRI_SEL_KEYINIT, fldcmd_item._KEY_FIELD_CMD_HUKURO_SEIRI_SEL_SELKEY, null, fldcmd_item._KEY_FIELD_CMD_HUKURO_SEIRI_SEL_OK_2, fldcmd_item._KEY_FIELD_CMD_HUKURO_SEIRI_SEL_CANCEL_2, null, 0, 2));
		ctrl.AddKey(new MKEY_CTRL_DEF("k_fld_item_hukuroseiri_exe", null, fldcmd_item._KEY_FIELD_CMD_HUKURO_SEIRI_EXE_KEYINIT, null, null, null, null, fldcmd_item._KEY_FIELD_CMD_HUKURO_SEIRI_EXE_ALWAYS, 0, 0));
		ctrl.AddKey(new MKEY_CTRL_DEF("k_fld_item_douguseiri_charasel", null, fldcmd_item._KEY_FIELD_CMD_DOUGU_SEIRI_CHARASEL_KEYINIT, fldcmd_item._KEY_FIELD_CMD_DOUGU_SEIRI_CHARASEL_SELKEY, null, fldcmd_item._KEY_FIELD_CMD_DOUGU_SEIRI_CHARASEL_OK_2, fldcmd_item._KEY_FIELD_CMD_DOUGU_SEIRI_CHARASEL_CANCEL_2, null, 0, CUserData.PARTY_NUM));
		ctrl.AddKey(new MKEY_CTRL_DEF("k_fld_item_douguseiri_exe", null, fldcmd_item._KEY_FIELD_CMD_DOUGU_SEIRI_EXE_KEYINIT, null, null, null, null, fldcmd_item._KEY_FIELD_CMD_DOUGU_SEIRI_EXE_ALWAYS, 0, 0));

		// The shared talk message and curse jingle.
		ctrl.AddKey(new MKEY_CTRL_DEF(normal_cmd.TALKMESS_KEY, null, normal_cmd._KEY_FIELD_CMD_TALKMESS_KEYINIT, null, null, null, null, normal_cmd._KEY_FIELD_CMD_TALKMESS_ALWAYS, 0, 0));
		ctrl.AddKey(new MKEY_CTRL_DEF(normal_cmd.CURSEMES_KEY, null, normal_cmd._KEY_FIELD_CMD_CURSEME_INIT, null, null, null, null, normal_cmd._KEY_FIELD_CMD_CURSEME_ALWAYS, 0, 0));

		// Tactics: the equipment, slot by slot.
		ctrl.AddKey(new MKEY_CTRL_DEF("k_tac_equip_charasel", null, null, null, null, fldcmd_tactics._KEY_TAC_EQUIP_CHARASEL_OK_2, fldcmd_tactics._KEY_TAC_EQUIP_CHARASEL_CANCEL_2, null, 0, CUserData.PARTY_NUM - 1));
		ctrl.AddKey(new MKEY_CTRL_DEF("k_tac_equip", null, fldcmd_tactics._KEY_TAC_EQUIP_KEYINIT, null, null, fldcmd_tactics._KEY_TAC_EQUIP_OK_2, fldcmd_tactics._KEY_TAC_EQUIP_CANCEL_2, null, fldcmd_tactics.EQUIP_LIST_NUM_PER_PAGE - 1, 1));
		ctrl.AddKey(new MKEY_CTRL_DEF("k_tac_equip_wait", null, fldcmd_tactics._KEY_TAC_EQUIP_WAIT_KEYINIT, null, null, null, null, fldcmd_tactics._KEY_TAC_EQUIP_WAIT_ALWAYS, 0, 0));
	}
}
