/// <summary>
/// The old menu's parts tables: the drawn parts each screen of the field menu adds
/// (CMenuPartsGroupManager.SetIndexEntry), by their ids. The field item command adds the item mode,
/// the faces, the item boards, the guide, the common windows and the talk and yes-no windows.
/// </summary>
public static class menu_parts_tbl
{
	/// <summary>The item mode: its main frame, the holder's face frame and the boards' frames.</summary>
	public static readonly eMPTS_UNIQUE_ID[] _menu_parts_field_itemmode = {
		eMPTS_UNIQUE_ID.MUID_FRM_FLDITEM_MAIN,
		eMPTS_UNIQUE_ID.MUID_FRM_FLDITEM_CHARA,
		eMPTS_UNIQUE_ID.MUID_FRM_FLDHUKURO,
		eMPTS_UNIQUE_ID.MUID_FRM_ITEMBORAD_ACTIVEWAKU,
		eMPTS_UNIQUE_ID.MUID_FRM_ITEMBORAD_ACTIVESUBWAKU,
		eMPTS_UNIQUE_ID.MUID_FLD_CHRSEL_SUBWIN,
		eMPTS_UNIQUE_ID.MUID_FLD_EQUIPCHARACTER,
		eMPTS_UNIQUE_ID.MUID_FLD_EQUIPCAMERA,
	};

	/// <summary>The party's faces (the four faces of the categories, from 1141).</summary>
	public static readonly eMPTS_UNIQUE_ID[] _menu_parts_field_face_table = {
		eMPTS_UNIQUE_ID.MUID_FRM_FLDCHARA_FACE,
		(eMPTS_UNIQUE_ID)1141,
		(eMPTS_UNIQUE_ID)1142,
		(eMPTS_UNIQUE_ID)1143,
		(eMPTS_UNIQUE_ID)1144,
	};

	/// <summary>The item board of a holder, its item cursor and the icon an item is handed with.</summary>
	public static readonly eMPTS_UNIQUE_ID[] _menu_parts_field_itemboard = {
		eMPTS_UNIQUE_ID.MUID_FRM_FLDITEM_BOARD,
		eMPTS_UNIQUE_ID.MUID_CURSOR_ITEM,
		eMPTS_UNIQUE_ID.MUID_FLD_ITEM_MOVEICON,
	};

	/// <summary>The board of the item chosen and its comment.</summary>
	public static readonly eMPTS_UNIQUE_ID[] _menu_parts_field_itemboard_nowselitem = {
		eMPTS_UNIQUE_ID.MUID_FLD_FRM_PCE_NOWSELITEM,
		eMPTS_UNIQUE_ID.MUID_FLD_FRM_COMMENT_BOARD,
		eMPTS_UNIQUE_ID.MUID_FLD_ITEM_COMMENT,
	};

	/// <summary>The guide line at the foot of the screen.</summary>
	public static readonly eMPTS_UNIQUE_ID[] _menu_parts_guid_message = {
		eMPTS_UNIQUE_ID.MUID_FRM_GUIDEMES,
	};

	/// <summary>The common popup windows (the bag's commands and its sorts).</summary>
	public static readonly eMPTS_UNIQUE_ID[] _menu_parts_common_window = {
		eMPTS_UNIQUE_ID.MUID_FRM_FLD_CMN_WINDOW,
		eMPTS_UNIQUE_ID.MUID_FRM_FLD_CMN2_WINDOW,
	};

	/// <summary>The spell mode: its main frame, the caster's face and the spell list with its comment.</summary>
	public static readonly eMPTS_UNIQUE_ID[] _menu_parts_field_spell = {
		eMPTS_UNIQUE_ID.MUID_FRM_FLDSPELL_MAIN,
		eMPTS_UNIQUE_ID.MUID_FRM_FLDSPELL_CHARA,
		eMPTS_UNIQUE_ID.MUID_FRM_FLDSPELL_LIST,
		eMPTS_UNIQUE_ID.MUID_FRM_FLDSPELL_LIST_COMMENT,
	};

	/// <summary>The status mode: its main frame, the member's face, the status window and its lists.</summary>
	public static readonly eMPTS_UNIQUE_ID[] _menu_parts_field_status = {
		eMPTS_UNIQUE_ID.MUID_FRM_FLDATTR_MAIN,
		eMPTS_UNIQUE_ID.MUID_FRM_FLDATTR_CHRFACE,
		eMPTS_UNIQUE_ID.MUID_FLD_ATTR_STATUSWINDOW,
		eMPTS_UNIQUE_ID.MUID_FLD_ATTR_STATUS_PARAM,
		eMPTS_UNIQUE_ID.MUID_FLD_ATTR_STATUS_PARAM_SKILL,
		eMPTS_UNIQUE_ID.MUID_FLD_ATTR_NORMAL_LIST,
		eMPTS_UNIQUE_ID.MUID_FLD_ATTR_SPELL_LIST,
		eMPTS_UNIQUE_ID.MUID_FLD_ATTR_TOKUGI_LIST,
		eMPTS_UNIQUE_ID.MUID_FLD_ATTR_SKILL_LIST,
		eMPTS_UNIQUE_ID.MUID_FLD_ATTR_SKILL_LIST_2,
	};

	/// <summary>The tactics mode: its main frame, the tactics menu, its comment and the tactics list.</summary>
	public static readonly eMPTS_UNIQUE_ID[] _menu_parts_field_tactics = {
		eMPTS_UNIQUE_ID.MUID_FRM_FLDTACTICS_MAIN,
		eMPTS_UNIQUE_ID.MUID_FLD_TACMENU,
		eMPTS_UNIQUE_ID.MUID_FLD_TACMENU_COMMENT,
		eMPTS_UNIQUE_ID.MUID_FRM_FLDTACTICS_TACCHNGLIST,
		eMPTS_UNIQUE_ID.MUID_FLD_GYOUSEL_TACMENU_WAKU,
	};

	/// <summary>The tactics mode's board on the right, with the member's parameters.</summary>
	public static readonly eMPTS_UNIQUE_ID[] _menu_parts_field_tac_charaparam = {
		eMPTS_UNIQUE_ID.MUID_FLD_TACRIGHTBOARD,
	};

	/// <summary>The tactics mode's help on a member's tactics.</summary>
	public static readonly eMPTS_UNIQUE_ID[] _menu_parts_field_chara_tactics_mes = {
		eMPTS_UNIQUE_ID.MENU_FLDTAC_HELP_MENU,
		eMPTS_UNIQUE_ID.MENU_FLDTAC_HELP_COMMENT,
	};

	/// <summary>The talk frame and its message.</summary>
	public static readonly eMPTS_UNIQUE_ID[] _menu_parts_talkwin = {
		eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM,
		eMPTS_UNIQUE_ID.MUID_FRM_TALKMES,
	};

	/// <summary>The yes-no window (the common window a question uses) and its cursor.</summary>
	public static readonly eMPTS_UNIQUE_ID[] _menu_parts_yesno_window = {
		eMPTS_UNIQUE_ID.MUID_FRM_FLD_CMN2_WINDOW,
		eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID,
	};

	/// <summary>The parts added last, over everything: the cursors and the gold.</summary>
	public static readonly eMPTS_UNIQUE_ID[] _menu_parts_field_last_entry = {
		eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID,
		eMPTS_UNIQUE_ID.MUID_FLD_FOLDER_CURSOR,
		eMPTS_UNIQUE_ID.MUID_FLD_GOLD_MONEY,
	};
}
