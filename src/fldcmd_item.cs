using System;
using System.Collections.Generic;


// 所持アイテムコマンド

public static class fldcmd_item {
	private const int DEF_ITEMWIN_OFS_X = 4;
	private const int DEF_ITEMWIN_OFS_Y = 4;
	/// <summary>
	/// Byte size of the shield buffer; NotNeedSheildAera places that buffer this many bytes, plus
	/// 1000 more, below the end of the command stack's free area.
	/// </summary>
	public const int DQ_CHARA_SHIELD_BUFF = 2750;
	/// <summary>
	/// An item board page is 3 rows by 4 columns, 12 slots; list_pos % 12 gives the slot within the
	/// page, then % 4 the column and / 4 the row, so list_pos 17 gives slot 5, column 1, row 1.
	/// </summary>
	private const int ITEMBRD_TATENUM = 3;
	private const int ITEMBRD_YOKONUM = 4;
	/// <summary>
	/// Pixel offsets of the first slot inside the item board, with a 48 pixel step between slots.
	/// </summary>
	private const int DEF_HUKUROBRD_OFS_X = 24;
	private const int DEF_HUKUROBRD_OFS_Y = 20;
	private const int HUKURO_ITEMBRD_REPX = 48;
	private const int HUKURO_ITEMBRD_REPY = 48;
	/// <summary>
	/// Offset of the first slot and the slot pitch used to place the cursor and the active frame on
	/// a character's item board; slot (col,row) lies at (32 + 48*col, 22 + 48*row) from the board.
	/// </summary>
	private const int DEF_CHRBAG_ITEMBRD_OFS_X = 32;
	private const int DEF_CHRBAG_ITEMBRD_OFS_Y = 22;
	private const int DEF_CHRBAG_ITEMBRD_REPW = 48;
	private const int DEF_CHRBAG_ITEMBRD_REPH = 48;
	/// <summary>
	/// Added to the slot position when the cursor is the target, so the cursor ends 30 pixels left
	/// of and 8 pixels below the slot origin.
	/// </summary>
	private const int DEF_CURSOR_OFS_ITEM_X = -30;
	private const int DEF_CURSOR_OFS_ITEM_Y = 8;

	/// <summary>
	/// Holds 13 entries, while the only fill in this file (GetNowEquipEnableList) is given a limit
	/// of 12.
	/// </summary>
	public static PICKUP_ITEMINFO[] g_PickUpList = ItemUtility.DimCreate<PICKUP_ITEMINFO>( 13 );
	/// <summary>
	/// Number of valid entries in g_PickUpList after the last GetNowEquipEnableList call.
	/// </summary>
	public static int	g_PickUpListNum;

	/// <summary>
	/// Step of the hukuro seiri confirmation; the ALWAYS handler acts only in step 0.
	/// </summary>
	public static sbyte								_hukuro_seiri_progress;

	/// <summary>
	/// Character whose items are sorted: -1 when the extra row past the last party member was
	/// chosen, meaning every member; otherwise a character id taken from the party order.
	/// </summary>
	public static sbyte								_dougu_seiri_chara_id;
	public static sbyte								_dougu_seiri_progress;

	/// <summary>
	/// Pending item use, written by SetItemCmdActionResult when a use command is chosen and read by
	/// ITEMUSE_DECIDE_KEYINIT and the event steps.
	/// </summary>
	public static short								item_action_itemno;
	public static short								item_action_id;
	public static dq_dat_def.RESERVED_RESULT_E		item_action_result;

	/// <summary>
	/// Reset on each use decision and set only when a failed action is switched to its demo variant
	/// because the game show mode is above zero.
	/// </summary>
	public static bool demo_kimera_failer = false;
	
	// 装備用( 装備時とはずす時共通で利用 )
	public static sceVu0FVECTOR						_equipchara_rotation;
	/// <summary>
	/// True only when the equip or remove step chose to show the model, that is, for item types 1
	/// and 3.
	/// </summary>
	public static bool								_equipchara_on;
	/// <summary>
	/// Set by NotNeedSheildAera: true after an NSM_ALLOC and false after a release or when the map
	/// needs no shield work.
	/// </summary>
	public static bool								_equip_shield_used;

	/// <summary>
	/// EQUIPLOADWAIT while the equipment model loads, then MESWAIT until the equip message ends.
	/// </summary>
	public static FIELD_EQUIP_PROGRESS_ID			_equip_progress;

	/// <summary>
	/// Set when a cursed item is equipped with its model shown; the equipment load is then started
	/// only after the curse sound ends.
	/// </summary>
	public static bool 								_equip_curse_delay_flag;
	/// <summary>
	/// Shield flag saved for the deferred load, so the late LoadCheck gets the same value the
	/// immediate one would have had.
	/// </summary>
	public static bool								_equip_curse_shield_on;

	/// <summary>
	/// LOADWAIT while the model loads after a removal, then MESWAIT until the message ends.
	/// </summary>
	public static FIELD_REMOVE_PROGRESS_ID 			_remove_progress;

	/// <summary>
	/// Discard target taken once in TRUSH_KEYINIT, so later frames use the same character, slot and
	/// item even if the cursor data changes.
	/// </summary>
	public static int								trush_chara_id;
	public static short								trush_item_no;
	public static short								trush_item_pos;

	/// <summary>
	/// Step of the discard state machine, chosen in TRUSH_KEYINIT and advanced by TRUSH_ALWAYS.
	/// </summary>
	public static FIELD_TRUSH_PROGRESS_ID			trush_progress;

	/// <summary>
	/// Page of the destination list; reset to 0 when slot selection opens and used to turn a grid
	/// index into a hukuro index for character 4.
	/// </summary>
	public static short								_transfer_item_page;
	/// <summary>
	/// Phase of the transfer execution, set in EXE_KEYINIT and advanced once per frame by
	/// EXE_ALWAYS.
	/// </summary>
	public static eTRANSFERITEM_EXEMODE				_transfer_item_phase;
	/// <summary>
	/// Item handed over and its destination slot; the item number is recorded only for exchange
	/// codes 0, 1 and 3 and is read again when the receiver is asked to equip it.
	/// </summary>
	public static short								Watashita_item_no;
	public static short								Watashita_Pos;
	/// <summary>
	/// Move-icon animation step: 1 waits for the icon to stop moving, 2 waits for the fade, 0 means
	/// done.
	/// </summary>
	public static int								_transfer_item_anime;


	/// <summary>
	/// Map selection handed to InitGuidMap when the world map event starts.
	/// </summary>
	public static GUID_SUBI drive_world_map_info;
	/// <summary>
	/// Set when the item use started a character model load; the ALWAYS step then waits for that
	/// load and applies the model change before ending the use.
	/// </summary>
	public static bool FIELD_CMD_ITEMUSE_NeedCharaBuild = false;

	public enum HUKUROCMD : int {
		SEEINBAG = 0,
		ORGANAIZE_ITEM = 1,
		SORT_BAG = 2,
	}

	/// <summary>
	/// ALLOC reserves a shield buffer for a unit; RELEASE detaches the shield and clears the buffer
	/// pointer.
	/// </summary>
	public enum NOT_SHIELD_MODE : int {
		NSM_ALLOC = 0,
		NSM_RELEASE = 1,
	}

	/// <summary>
	/// Values are not contiguous: CHECK_FIELD is 14 and CURSE_NOTTRNS_MEPLAYING is 20; the handlers
	/// switch on the names, so the numbers matter only if stored elsewhere.
	/// </summary>
	public enum eTRANSFERITEM_EXEMODE : int
	{
		TRNSITEM_EXE_NORMAL = 0,
		TRNSITEM_EXE_END = 1,
		TRNSITEM_EXE_EQUIP_CONFIRM = 10,
		TRNSITEM_EXE_EQUIP_CONFIRM_YESNO = 11,
		TRNSITEM_EXE_EQUIPCURSE_MEPLAYING = 12,
		TRNSITEM_EXE_CURSE_NOTTRNS_MEPLAYING = 20,
		TRNSITEM_EXE_CHECK_FIELD = 14,
	}

/// <summary>
/// Rebuilds parts and message bindings for one main category, where category is the index into
/// mlist: 0 item, 1 spell, 2 attr, 3 tactics. It hides the four main frames, shows the chosen one,
/// registers that category's part tables and then the shared ones, resets the eight list messages,
/// binds messages to parts and finally runs the category's own setup. It is called on entry and
/// whenever the folder cursor moves; initEntry only decides whether the tactics and spell comment
/// texts are blanked.
/// </summary>
public static void UpdateDrawFieldCmd(int category, bool initEntry)
{
    CMenuPartsGroupManager pPman = menu_base.GetMenuPartsMan();
    CUserData user = dq_main.SaveData.UserData;

    // With no parts manager or no user data nothing is changed, so earlier frames stay as they
    // were.
    if ((CppClass)pPman == (CppClass)null || (CppClass)user == (CppClass)null)
    {
        return;
    }

    // Terminated by MUID_INVALID; the loop below stops at the first value below zero, and category
    // must be 0 to 3 because it indexes this array directly, 4 being the terminator.
    eMPTS_UNIQUE_ID[] mlist = new eMPTS_UNIQUE_ID[] {
        eMPTS_UNIQUE_ID.MUID_FRM_FLDITEM_MAIN,
        eMPTS_UNIQUE_ID.MUID_FRM_FLDSPELL_MAIN,
        eMPTS_UNIQUE_ID.MUID_FRM_FLDATTR_MAIN,
        eMPTS_UNIQUE_ID.MUID_FRM_FLDTACTICS_MAIN,
        eMPTS_UNIQUE_ID.MUID_INVALID
    };
    for (int j = 0; mlist[j] >= 0; j++)
    {
        pPman.SetVisibilityEx(mlist[j], false, 0);
    }

    // For example category 2 selects MUID_FRM_FLDATTR_MAIN, which is made visible again after all
    // four frames were hidden.
    eMPTS_UNIQUE_ID muid_main = mlist[category];
    pPman.SetVisibilityEx(muid_main, true, 0);
    pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_ITEM, false, -1);
    // The extension layer is released and frame relations refreshed before new tables are
    // registered, so entries from the previous category do not remain.
    fieldcmd_util.UpdateDrawFieldReleaseLayer(0);
    pPman.UpdateFrameRelation();

    // Each category registers its own table first and then the shared face, guide and window
    // tables it uses; attr registers no common window table.
    if (muid_main == eMPTS_UNIQUE_ID.MUID_FRM_FLDITEM_MAIN)
    {
        pPman.SetIndexEntry(menu_parts_tbl._menu_parts_field_itemmode, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false);
        pPman.SetIndexEntry(menu_parts_tbl._menu_parts_field_face_table, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false);

        pPman.SetIndexEntry(menu_parts_tbl._menu_parts_field_itemboard, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false);
        pPman.SetIndexEntry(menu_parts_tbl._menu_parts_field_itemboard_nowselitem, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false);
        pPman.SetIndexEntry(menu_parts_tbl._menu_parts_guid_message, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false);

        pPman.SetIndexEntry(menu_parts_tbl._menu_parts_common_window, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false);
    }
    else if (muid_main == eMPTS_UNIQUE_ID.MUID_FRM_FLDSPELL_MAIN)
    {
        pPman.SetIndexEntry(menu_parts_tbl._menu_parts_field_spell, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false);
        pPman.SetIndexEntry(menu_parts_tbl._menu_parts_field_face_table, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false);
        pPman.SetIndexEntry(menu_parts_tbl._menu_parts_guid_message, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false);
        pPman.SetIndexEntry(menu_parts_tbl._menu_parts_common_window, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false);
    }
    else if (muid_main == eMPTS_UNIQUE_ID.MUID_FRM_FLDATTR_MAIN)
    {
        pPman.SetIndexEntry(menu_parts_tbl._menu_parts_field_status, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false);
        pPman.SetIndexEntry(menu_parts_tbl._menu_parts_field_face_table, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false);
        pPman.SetIndexEntry(menu_parts_tbl._menu_parts_guid_message, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false);
    }
    else if (muid_main == eMPTS_UNIQUE_ID.MUID_FRM_FLDTACTICS_MAIN)
    {
        pPman.SetIndexEntry(menu_parts_tbl._menu_parts_field_tactics, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false);

    pPman.SetIndexEntry(menu_parts_tbl._menu_parts_field_face_table, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false);
		pPman.SetIndexEntry( menu_parts_tbl._menu_parts_field_tac_charaparam, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false ) ;
		pPman.SetIndexEntry( menu_parts_tbl._menu_parts_field_itemboard_nowselitem, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false ) ;
		pPman.SetIndexEntry( menu_parts_tbl._menu_parts_field_chara_tactics_mes, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false ) ;
		pPman.SetIndexEntry( menu_parts_tbl._menu_parts_guid_message, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false ) ;
		pPman.SetIndexEntry( menu_parts_tbl._menu_parts_common_window, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false ) ;
    }
    // The talk, yes/no and last-entry tables are registered for every category after the
    // category-specific ones.
    pPman.SetIndexEntry(menu_parts_tbl._menu_parts_talkwin, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false);
    pPman.SetIndexEntry(menu_parts_tbl._menu_parts_yesno_window, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false);
    pPman.SetIndexEntry(menu_parts_tbl._menu_parts_field_last_entry, eMPARTS_LAYER.MPTS_LAYER_EXT, false, false);
    // Relations are refreshed again so that the SyncPosition and ChangeParent calls below see the
    // parts just registered.
    pPman.UpdateFrameRelation();
    fieldcmd_util.UpdateDrawFieldFontPrimString();

    DummyFunc.RecoverTutorialMessage((CDQMes)dq_menu.DqCommand.ListMes7); //チュートリアルメッセージリストから通常メッセージリストに復帰する
    // Window mode is reset after the tutorial message list is restored, so ListMes7 begins as a
    // plain list.
    dq_menu.DqCommand.ListMes7.SetWindowMode(0);

            // Null-terminated; the loop below resets all eight list messages, points each at one
            // shared buffer built from cmd_message_data, draws at speed 0 and sets cursor line -1.
            CDQMes[] mesList = {
        dq_menu.DqCommand.ListMes1
        , dq_menu.DqCommand.ListMes2
        , dq_menu.DqCommand.ListMes3
        , dq_menu.DqCommand.ListMes4
        , dq_menu.DqCommand.ListMes5
        , dq_menu.DqCommand.ListMes6
        , dq_menu.DqCommand.ListMes7
        , dq_menu.DqCommand.ListMes8
        , null,
    };
    CMsgString[] buff = MessageManager.SetBuff( dq_menu.cmd_message_data.buff.bytes );
    for( int mi=0; (CppClass)mesList[mi]!=(CppClass)null; mi++ ) {
		mesList[mi].ResetMesParam();
        mesList[mi].SetBuff(buff);
        mesList[mi].ResetDQWinCP();
        mesList[mi].SetDrawSpeed(0.0f);
		mesList[mi].SetCursorGyou(-1);
	}

    // Width 0 here; the tactics, spell and attr blocks below set ListMes4's wrap width again for
    // their own layouts.
    dq_menu.DqCommand.ListMes4.SetAutoLinefeedW(0);
    pPman.AssignMessCls(eMPTS_UNIQUE_ID.MUID_FLD_ITEM_COMMENT, dq_menu.DqCommand.ListMes5);
    // The money message is optional; when present it gets the gold part and a brown default color.
    if ((CppClass)dq_mes.GetMoneyMes() != (CppClass)null)
    {
        pPman.AssignMessCls(eMPTS_UNIQUE_ID.MUID_FLD_GOLD_MONEY, dq_mes.GetMoneyMes());
        dq_mes.GetMoneyMes().SetDefColorId(CMessage.COLOR_ID.BROWN);
    }
    // Several list messages are bound to parts of more than one category, for example ListMes2 to
    // spell, attr and tactics lists, so each binding is made again on every rebuild.
    pPman.AssignMessCls(eMPTS_UNIQUE_ID.MUID_FRM_FLDSPELL_LIST, dq_menu.DqCommand.ListMes2); //メニューアビリティ名
    pPman.AssignMessCls(eMPTS_UNIQUE_ID.MUID_FRM_FLDSPELL_LIST_COMMENT, dq_menu.DqCommand.ListMes4); //メニュー説明文
    //ステータスメニューのアビリティ一覧
    pPman.AssignMessCls(eMPTS_UNIQUE_ID.MUID_FLD_ATTR_STATUS_PARAM, dq_menu.DqCommand.ListMes3);
    //パーソナルステータスのアビリティ一覧
    pPman.AssignMessCls(eMPTS_UNIQUE_ID.MUID_FLD_ATTR_STATUS_PARAM_SKILL, dq_menu.DqCommand.ListMes5);
    pPman.AssignMessCls(eMPTS_UNIQUE_ID.MUID_FLD_ATTR_NORMAL_LIST, dq_menu.DqCommand.ListMes2); //技名他のメッセージリスト
    pPman.AssignMessCls(eMPTS_UNIQUE_ID.MUID_FLD_ATTR_SPELL_LIST, dq_menu.DqCommand.ListMes6); //呪文名
    pPman.AssignMessCls(eMPTS_UNIQUE_ID.MUID_FLD_ATTR_TOKUGI_LIST, dq_menu.DqCommand.ListMes8); //特技基礎能力
    //アビリティ名
    pPman.AssignMessCls2(eMPTS_UNIQUE_ID.MUID_FLD_ATTR_SKILL_LIST, dq_menu.DqCommand.ListMes7);
    //アビリティ名２
    pPman.AssignMessCls2(eMPTS_UNIQUE_ID.MUID_FLD_ATTR_SKILL_LIST_2, dq_menu.DqCommand.ListMes1);

    // Fixed font height for the two status lists; ListMes7 copies ListMes8's height so the two
    // skill lists match.
    dq_menu.DqCommand.ListMes3.FontH = 24;
    dq_menu.DqCommand.ListMes5.FontH = 24;
    dq_menu.DqCommand.ListMes7.FontH = dq_menu.DqCommand.ListMes8.FontH;

    pPman.AssignMessCls(eMPTS_UNIQUE_ID.MUID_FLD_TACMENU, dq_menu.DqCommand.ListMes1); //タクティクスメニュー
    pPman.AssignMessCls(eMPTS_UNIQUE_ID.MUID_FLD_TACMENU_COMMENT, dq_menu.DqCommand.ListMes4); //タクティクスメニュー説明文章
    pPman.AssignMessCls(eMPTS_UNIQUE_ID.MUID_FRM_FLDTACTICS_TACCHNGLIST, dq_menu.DqCommand.ListMes2); //戦闘指示名

	// The help parts are unbound here and bound again only for the tactics category further down.
	pPman.AssignMessCls( eMPTS_UNIQUE_ID.MENU_FLDTAC_HELP_MENU, null ) ;
	pPman.AssignMessCls( eMPTS_UNIQUE_ID.MENU_FLDTAC_HELP_COMMENT, null ) ;
	
    // Parts bound by numeric id; both get a white default color below, after the brown pass.
    pPman.AssignMessCls((eMPTS_UNIQUE_ID)10039, dq_menu.DqCommand.ListMes8);
    pPman.AssignMessCls((eMPTS_UNIQUE_ID)10046, dq_menu.DqCommand.EtcMes1);

    pPman.AssignMessCls(eMPTS_UNIQUE_ID.MUID_FRM_TALKMES, dq_menu.DqCommand.AnalyzeMes[0]);
    pPman.AssignMessCls(eMPTS_UNIQUE_ID.MUID_FRM_GUIDEMES, dq_menu.DqCommand.CommandMes1); // ガイドメッセージ

    {
        // mes_list_table is null-terminated; every message in it gets a brown default color and
        // normal digit drawing.
        for( int i=0; (CppClass)dq_menu.DqCommand.mes_list_table[i]!=(CppClass)null; i++ ) {
            CDQMes mes = dq_menu.DqCommand.mes_list_table[i];
            mes.SetDefColorId( CMessage.COLOR_ID.BROWN );
            mes.SetDigitDrawMode( CMessage.DIGIT_DRAW_MODE.NORMAL );
        }
    }
    // The talk message is preset, and the two numeric-id parts are switched to white after the
    // brown loop, so the order of these steps decides their final color.
    CMessage _message1 = pPman.GetAssignMessCls(eMPTS_UNIQUE_ID.MUID_FRM_TALKMES);
    if( (CppClass)_message1 != (CppClass)null ) _message1.Preset( 0 );
    CMessage _message = pPman.GetAssignMessCls( (eMPTS_UNIQUE_ID)10039 );
    if ( (CppClass)_message != (CppClass)null )
    {
        _message.SetDefColorId(CMessage.COLOR_ID.WHITE);
    }

    _message = pPman.GetAssignMessCls( (eMPTS_UNIQUE_ID)10046 );
    if ( (CppClass)_message != (CppClass)null )
    {
        _message.SetDefColorId(CMessage.COLOR_ID.WHITE);
    }
    // The guide message wraps at 198; ListMes4 and ListMes7 get no line limit until a category
    // below sets one.
    dq_menu.DqCommand.CommandMes1.SetAutoLinefeedW(198);

    dq_menu.DqCommand.ListMes4.SetAutoLinefeedGyouMax(0);
    dq_menu.DqCommand.ListMes7.SetAutoLinefeedGyouMax(0);

    fieldcmd_util.UpdateDrawPartyFacePos(0); //全ての仲間の顔位置情報を更新
    fieldcmd_util.UpdateDrawPartyDispalyParts(0); //アイテムモード・アビリティモードで使用する４人の顔部品をON

    pPman.UpdateFrameRelation();

    // For each of the four party slots, parts 10000+i are shown and part 1006+i is placed 22
    // pixels above part 10021+i.
    for (int i = 0; i < 4; i++)
    {
        pPman.SetVisibilityEx((eMPTS_UNIQUE_ID)(10000 + i), true, -1);
        pPman.SyncPosition((eMPTS_UNIQUE_ID)(1006 + i), (eMPTS_UNIQUE_ID)(10021 + i), 0, -22);
    }

		// Help parts start hidden for every category; tactics binds messages to them below but
		// leaves them hidden.
		pPman.SetVisibilityEx( eMPTS_UNIQUE_ID.MENU_FLDTAC_HELP_MENU, false, -1 ) ;
		pPman.SetVisibilityEx( eMPTS_UNIQUE_ID.MENU_FLDTAC_HELP_COMMENT, false, -1 ) ;
    
    if (muid_main == eMPTS_UNIQUE_ID.MUID_FRM_FLDTACTICS_MAIN)
    {
		pPman.AssignMessCls( eMPTS_UNIQUE_ID.MENU_FLDTAC_HELP_MENU, dq_menu.DqCommand.ListMes6 ) ;
		pPman.AssignMessCls( eMPTS_UNIQUE_ID.MENU_FLDTAC_HELP_COMMENT, dq_menu.DqCommand.ListMes7 ) ;
		dq_menu.DqCommand.ListMes6.SetWindowFlg(false);

        // Wrap width 400/2 = 200 for the tactics comment; the tactics list itself gets no wrap.
        dq_menu.DqCommand.ListMes4.SetAutoLinefeedW(400 / 2);
		int MesHash = 0;
		// The size returned here is passed to MakeMess to size the tactics menu text.
		int tactics_size = normal_cmd.CheckTacticsMesInfo( ref MesHash, null ) ;
		dq_menu.DqCommand.ListMes1.SetAutoLinefeedW( 0 ) ;
        pPman.MakeMess(eMPTS_UNIQUE_ID.MUID_FLD_TACMENU, tactics_size); //戦闘指示名
        pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_TACRIGHTBOARD, true, -1); //右側のボードサーフェス
        pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLDCHARA_FACE, true, -1);
        pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_TACMENU, true, -1);

        fieldcmd_util.UpdateDrawTacticsPageChange(0);
        fieldcmd_util.UpdateDrawPartyFaceActive(-1);

        // The comment text is blanked to a single space only when initEntry is true.
        if (initEntry)
        {
            pPman.MakeMess(eMPTS_UNIQUE_ID.MUID_FLD_TACMENU_COMMENT, " ");
        }
    }
    else if (muid_main == eMPTS_UNIQUE_ID.MUID_FRM_FLDSPELL_MAIN)
    {
        // Spell comment wraps at 400/2 + 2 = 202 pixels over at most 4 lines.
        dq_menu.DqCommand.ListMes4.SetAutoLinefeedW((400 / 2) + 2);
        dq_menu.DqCommand.ListMes4.SetAutoLinefeedGyouMax(2 + 2);

        // The shared face frame is moved under the spell character frame; attr and item move it
        // under their own frames, so it follows the visible category.
        pPman.ChangeParent(eMPTS_UNIQUE_ID.MUID_FRM_FLDCHARA_FACE, eMPTS_UNIQUE_ID.MUID_FRM_FLDSPELL_CHARA, true);
        pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLDSPELL_MAIN, true, -1);

        fieldcmd_util.UpdateDrawPartyOrderFace(eUPDATEDRAW_FACELISTMODE.FACELISTMODE_ADDHUKURO);
        // Ability list, spells and spell comment are built for party order 0, the first member
        // shown.
        menu_parts_utl.UpdateAbilityList(dq_main.SaveData.UserData.GetPartyOrder(0), 0);
        fldcmd_tactics.UpdateDrawFieldCharaSpell(dq_main.SaveData.UserData.GetPartyOrder(0));
        fldcmd_tactics.UpdateDrawFieldCharaSpellComment(0);

        if (initEntry)
        {
            pPman.MakeMess(eMPTS_UNIQUE_ID.MUID_FRM_FLDSPELL_LIST_COMMENT, " ");
        }
    }
    else if (muid_main == eMPTS_UNIQUE_ID.MUID_FRM_FLDATTR_MAIN)
    {
        // Same comment layout as spell; the two skill lists wrap at 296/2 = 148.
        dq_menu.DqCommand.ListMes4.SetAutoLinefeedW( (400/2)+2 );
		dq_menu.DqCommand.ListMes4.SetAutoLinefeedGyouMax( 2+2 ) ;
		dq_menu.DqCommand.ListMes7.SetAutoLinefeedW( 296/2 );
		dq_menu.DqCommand.ListMes1.SetAutoLinefeedW( 296/2 );
	
		pPman.ChangeParent( eMPTS_UNIQUE_ID.MUID_FRM_FLDCHARA_FACE, eMPTS_UNIQUE_ID.MUID_FRM_FLDATTR_CHRFACE, true ) ;

        pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLDATTR_CHRFACE, true, -1);
        pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLDCHARA_FACE, true, -1);
        pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_ATTR_STATUSWINDOW, true, -1);

        fieldcmd_util.UpdateDrawPartyOrderFace(eUPDATEDRAW_FACELISTMODE.FACELISTMODE_ADDHUKURO);
        fieldcmd_util.UpdateDrawStsCharaPage( 0 ) ;
        fldcmd_tactics.UpdateDrawStsCharaPersonal( dq_main.SaveData.UserData.GetPartyOrder(0) );
    }
    else
    {
        // Item category, also reached for category 0: face frame under the item character frame
        // and board shown.
        pPman.ChangeParent( eMPTS_UNIQUE_ID.MUID_FRM_FLDCHARA_FACE, eMPTS_UNIQUE_ID.MUID_FRM_FLDITEM_CHARA, true );

        pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLDITEM_CHARA, true, -1);
        pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLDITEM_BOARD, true, -1);

        fieldcmd_util.UpdateDrawPartyOrderFace(eUPDATEDRAW_FACELISTMODE.FACELISTMODE_ADDHUKURO);

        // The selected-item piece is placed on the item board before page 0 of the first party
        // member's items is drawn.
        pPman.SyncPosition(eMPTS_UNIQUE_ID.MUID_FRM_FLDITEM_BOARD, eMPTS_UNIQUE_ID.MUID_FLD_FRM_PCE_NOWSELITEM, 0, 0);
        fieldcmd_util.UpdateDrawPersonItem(user.GetPartyOrder(0), 0);
		fieldcmd_util.UpdateDrawFieldNowSelectItemMessDataSyojiList( user.GetPartyOrder(0), 0 ) ;

        pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_FRM_PCE_NOWSELITEM, true, -1);

        // The selected-item details, comment board and active slot frame start hidden until an
        // item slot gets focus.
        fieldcmd_util.UpdateDrawSetNowSelectItemInfo(false);
        pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_FRM_COMMENT_BOARD, false, -1);

        pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_ITEMBORAD_ACTIVEWAKU, false, -1);
    }
}

/// <summary>
/// Delegates to the shared folder cursor code with a folder count of 4.
/// </summary>
public static void UpdateDrawFieldMainFolderCursor(bool flag, int category)
{
    normal_cmd.UpdateDrawBaseFolderCursor(flag, category, 4);
}

/// <summary>
/// Puts the folder cursor back on folder 0, placed 6 pixels left of and 24 above the first folder
/// part, refreshes gold and resets the item page; returns 1.
/// </summary>
public static int _KEY_FIELD_CMD_MAIN_INIT_RESET(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	UpdateDrawFieldMainFolderCursor( true, 0 );
	pPman.SyncPosition(eMPTS_UNIQUE_ID.MUID_FLD_BASEWIN_FOLDER_BEGIN, eMPTS_UNIQUE_ID.MUID_FLD_FOLDER_CURSOR, -6, -24);
	fieldcmd_util.UpdateDrawGold();
    normal_cmd.InitItemPage();

	return 1;
}
/// <summary>
/// Entry to the folder bar with key environment 5: clears the active frames and face highlight,
/// places the folder cursor on the current folder and rebuilds that category's view with initEntry
/// true.
/// </summary>
public static int _KEY_FIELD_CMD_MAIN_INIT(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	menuutil.DqSetMenuKeyCtrlEnv( 5 ) ;

	pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_ITEMBORAD_ACTIVEWAKU, false, -1);
	pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_GYOUSEL_TACMENU_WAKU, false, -1);
    pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_CONFIG_BIGINDEX_WAKU, false, -1);

    fieldcmd_util.UpdateDrawPartyFaceActive(-1);
    fieldcmd_util.UpdateDrawPartyFaceWindowAnime(false);
	
	UpdateDrawFieldMainFolderCursor( true, callarg.p_now.pos.x );
	// Folder parts have ids 1006 to 1009 for x 0 to 3; with x = 2 the cursor is placed relative to
	// part 1008.
	pPman.SyncPosition((eMPTS_UNIQUE_ID)(1006 + callarg.p_now.pos.x), eMPTS_UNIQUE_ID.MUID_FLD_FOLDER_CURSOR, -6, -24);

    UpdateDrawFieldCmd(callarg.p_now.pos.x, true);

    fieldcmd_util.UpdateDrawGuidMessage(true, eGUIDEMES_MODE.GUIDEMES_M_MAINCMD_EXIT, callarg.p_now.pos.x);

    return 1;
}
/// <summary>
/// Runs after the cursor moves on the folder bar. A left overflow wraps the stored position to
/// grid_wh.s0 and a right overflow wraps it to 0; only when x really changed is the cursor moved,
/// its blink restarted and the category view rebuilt. Returns 1 when redrawn, else 0.
/// </summary>
public static int _KEY_FIELD_CMD_MAIN_SELKEY(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	CMenuPartsCtrlIF pCtrlIf = dq_menu.GetMenuCtrlIF() ;
	MKEY_CTRL_ENV mkey_env = pCtrlIf.GetEnvOrder("k_fld_main");
    if (pCtrlIf.CheckOverFlowStatus(menu_ctrl.eMKEY_OVER_STATUS.MKEY_OVER_LEFT))
    {
        mkey_env.pos.x = (short)mkey_env.grid_wh.s0;
    }
    else if (pCtrlIf.CheckOverFlowStatus(menu_ctrl.eMKEY_OVER_STATUS.MKEY_OVER_RIGHT))
    {
        mkey_env.pos.x = 0;
    }

	if( callarg.CheckSelectDif( menu_ctrl.eMKEY_SELDIF_MODE.MKEY_SELDIF_X )!=0 ) {
        pPman.SyncPosition((eMPTS_UNIQUE_ID)(1006 + callarg.p_now.pos.x), eMPTS_UNIQUE_ID.MUID_FLD_FOLDER_CURSOR, -6, -24);
        pPman.SetPalletAnime(eMPTS_UNIQUE_ID.MUID_FLD_FOLDER_CURSOR, eMPARTS_PALANIME.PALANIME_BLINK_ALPSIN_0_100, 1);

		normal_cmd.UpdateDrawFieldMainFolderActiveMark( true, callarg.p_now.pos.x, 4 ) ;
	    // The view is rebuilt from the environment's pos.x, which includes the wrap applied above.
	    UpdateDrawFieldCmd(mkey_env.pos.x, true);
        fieldcmd_util.UpdateDrawGuidMessage(true, eGUIDEMES_MODE.GUIDEMES_M_MAINCMD_EXIT, callarg.p_now.pos.x);

		return 1 ;

	}

	return 0 ;
}
/// <summary>
/// Steps the folder bar left or right from anywhere: key 4 steps -1, key 8 steps +1, and positions
/// wrap at 0 and 3. For example pos 3 with key 8 gives 4 &gt; 3, so pos becomes 0 with a right
/// overflow. Any change plays sound 8 and returns to the main folder key; otherwise 0 is returned.
/// </summary>
public static int _KEY_FIELD_CMD_MAIN_LRPUSH_DIFMODE(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    MKEY_CTRL_ENV tKeyEnv = dq_menu.GetMenuCtrlIF().GetEnvOrder("k_fld_main");
    if (tKeyEnv == null) return 0;

	int olast = tKeyEnv.pos.x ;
    int inc_bk = 0;
    int bt_trg = 0;
	if (menuutil.CheckKeyDown(4))
    { 
        bt_trg = 4;
        inc_bk = -1;
    }
	else if (menuutil.CheckKeyDown(8))
    {
        bt_trg = 8;
        inc_bk = 1;
    }

	if( inc_bk!=0 ) {
        bool flag = false;
		// When check_keyinput_loop_stop returns true the position is kept; flag is then set only
		// if the position differs from olast.
		if( menuutil.check_keyinput_loop_stop(bt_trg, tKeyEnv.pos.x, inc_bk, 0, 4 - 1) ) {
			// noop
		}
		else if ( tKeyEnv.pos.x + inc_bk < 0 ) {
			callarg.pCtrlIF.SetOverFlowStatus(menu_ctrl.eMKEY_OVER_STATUS.MKEY_OVER_LEFT);
			flag = true;
			tKeyEnv.pos.x = (short)tKeyEnv.grid_wh.s0;
        }
        else if( 4 - 1 < tKeyEnv.pos.x + inc_bk ) {
			callarg.pCtrlIF.SetOverFlowStatus( menu_ctrl.eMKEY_OVER_STATUS.MKEY_OVER_RIGHT ) ;
			flag = true;
			tKeyEnv.pos.x = 0;
		}
        else {
			tKeyEnv.pos.x += (short)inc_bk;
        }
		if (olast != tKeyEnv.pos.x )
            flag = true;

        if (flag)
        {
            dq_sound.SystemSePlay(8);

            normal_cmd.ReturnFieldMainKey();
            return 1;
        }
    }
    return 0;
}
/// <summary>
/// Steps p_now directly without wrapping: at an edge only the overflow status is set and the
/// position kept. SELKEY is then called when x changed or a horizontal overflow was flagged, and
/// SELKEY applies the wrap. Returns 1 even when no key was pressed.
/// </summary>
public static int _KEY_FIELD_CMD_MAIN_LRPUSH(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    int x_inc = 0;
    int bt_trg = 0;
	if (menuutil.CheckKeyDown(4))
    { 
        bt_trg = 4;
        x_inc = -1;
    }
	else if (menuutil.CheckKeyDown(8))
    {
        bt_trg = 8;
        x_inc = 1;
    }

    if( x_inc!=0 ) {
		if( menuutil.check_keyinput_loop_stop(bt_trg, callarg.p_now.pos.x, x_inc, 0, 4 - 1) ) {
			// noop
		}
		else if ( callarg.p_now.pos.x + x_inc < 0 ) {
			callarg.pCtrlIF.SetOverFlowStatus(menu_ctrl.eMKEY_OVER_STATUS.MKEY_OVER_LEFT);
        }
        else if( 4-1 < callarg.p_now.pos.x + x_inc ) {
			callarg.pCtrlIF.SetOverFlowStatus( menu_ctrl.eMKEY_OVER_STATUS.MKEY_OVER_RIGHT ) ;
		}
        else {
			callarg.p_now.pos.x += (short)x_inc;
        }

		if( callarg.CheckSelectDif( menu_ctrl.eMKEY_SELDIF_MODE.MKEY_SELDIF_X )!=0
		|| callarg.pCtrlIF.CheckOverFlowStatus(menu_ctrl.eMKEY_OVER_STATUS.MKEY_OVER_YOKO)
		) {
			_KEY_FIELD_CMD_MAIN_SELKEY(callarg, pPman);
        }
    }

	return 1 ;
}
/// <summary>
/// Leaves the folder bar: key environment 0, guide hidden, folder cursor drawn as inactive, and the
/// key for the current folder taken from field_main_jump_table by x.
/// </summary>
public static int _KEY_FIELD_CMD_MAIN_OK_2(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	menuutil.DqSetMenuKeyCtrlEnv( 0 ) ;

    fieldcmd_util.UpdateDrawGuidMessage(false, eGUIDEMES_MODE.GUIDEMES_M_MAINCMD_EXIT, 0);

	UpdateDrawFieldMainFolderCursor( false, callarg.p_now.pos.x ) ;

	callarg.pCtrlIF.SetActiveKey(
			normal_cmd.field_main_jump_table[callarg.p_now.pos.x],
			true ) ;

	return 1 ;
}
/// <summary>
/// Cancel on the folder bar leaves the menu through the ME_STAY driver event.
/// </summary>
public static int _KEY_FIELD_CMD_MAIN_CANCEL_2(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	dq_menu.GetMenuDriver().Drive(ME_E.ME_STAY, true);

	return 1 ;
}

/// <summary>
/// Index of the focused cell in the visible grid, computed as column plus row times 4 for every
/// character; for example GetOfsX 2 and GetOfsY 1 give 6. Returns 0 when the key environment is not
/// found.
/// </summary>
public static int now_selected_itemsel_listposition() {
    CMenuPartsCtrlIF pCtrlIf = dq_menu.GetMenuCtrlIF();

    int chara_id = normal_cmd.now_selected_charaid_itemmode();

    int ret = 0;
    MKEY_CTRL_ENV mkey_env = pCtrlIf.GetEnvOrder("k_fld_itemsel");
    if (mkey_env == null) return 0;
    if (chara_id == 4)
    {
        ret =
            mkey_env.GetOfsX() +
            mkey_env.GetOfsY() * 4;
    }
    else 
    {
        ret =
            mkey_env.GetOfsX() +
            mkey_env.GetOfsY() * 4;
    }
    return ret;
}

/// <summary>
/// Position inside the holder's item list: the grid index for characters, but for character 4 the
/// grid index on page item_page_no is turned into a hukuro index, which is -1 for an empty cell.
/// </summary>
public static int now_selected_itemsel_position() {
    CMenuPartsCtrlIF pCtrlIf = dq_menu.GetMenuCtrlIF();

    MKEY_CTRL_ENV mkey_env = pCtrlIf.GetEnvOrder("k_fld_itemsel");
    if (mkey_env == null) return 0;

    int chara_id = normal_cmd.now_selected_charaid_itemmode();
    int list_pos = now_selected_itemsel_listposition();

    int ret = list_pos;

    if (chara_id == 4)
    {
        ret = convert_Hukuro_position(normal_cmd.item_page_no, list_pos);
    }
    else
    {
        ret = list_pos;
    }

    return ret;
}

/// <summary>
/// Always page 0.
/// </summary>
public static int now_selected_itemsel_page() {
    return 0;
}

/// <summary>
/// Looks up the entry at the given page and cell in FieldTool's current list page data and returns
/// its hukuroIndex, or -1 when that cell holds no entry. The page data is taken only when FieldTool
/// and its item window exist.
/// </summary>
private static int convert_Hukuro_position(int touchHukuroPage, int touchHukuroIndex)
{
    int ret = -1;

    ListPageData _page = null;

    if (StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get() != null)
    {
        if (StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().commonItem.windowInstance != null)
        {
            _page = StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().commonItem.GetCurrentListPageData();
        }
    }

    ListPartyBagItemOne _one = (ListPartyBagItemOne)_page.GetPage(touchHukuroPage).GetData(touchHukuroIndex);

    if (_one != null)
    {
        ret = _one.hukuroIndex;
    }

    return ret;
}

/// <summary>
/// Item number in the focused slot of the selected character; callers treat a value below 1 as an
/// empty slot.
/// </summary>
public static int get_now_selected_itemsel_itemno() {
    int item_no = dq_main.SaveData.UserData.PartyItemData.GetItemListNo(normal_cmd.now_selected_charaid_itemmode(), now_selected_itemsel_position());
    return item_no;
}

/// <summary>
/// Picks the message number for moving src_item to dst_chara's slot and reports through exchange
/// how the move is done: 0 move, 1 swap, 2 blocked by the cursed equipped source, 3 same holder
/// with another slot, 4 same slot, 5 both holders are character 4, 6 blocked by a cursed item at
/// the destination. For example between two living characters with the source holding an item and
/// the destination slot empty, no branch changes mesNo, so 1200 and exchange 0 are returned.
/// </summary>
public static int get_item_exchange_mesno(
    int src_chara, PICKUP_ITEMINFO src_item,
    int dst_chara, int dst_item_pos,    // dst_item_pos は呪文書の時は無視
    ref int exchange
) {
    CUserData    user = dq_main.SaveData.UserData;
    CPartyItemData pitem = user.PartyItemData;

    int dst_item = pitem.GetItemListNo(dst_chara, dst_item_pos);
    bool src_dead = false;
    bool dst_dead = false;

    // HP at or below 0 counts as dead and selects the variant message numbers below.
    if (user.GetHp(src_chara,GETUSER_PARAM.GETUSER_PARAM_NOW) <= 0) src_dead = true;
    if (user.GetHp(dst_chara, GETUSER_PARAM.GETUSER_PARAM_NOW) <= 0) dst_dead = true;

	int mesNo = 1200;
    exchange = 0;
    // The curse checks come before any holder comparison, so a cursed equipped source always
    // yields 1233 with exchange 2, whatever the destination.
    if(dq_menu_sub.IsCheckItemCurse(dq_menu_sub.CHK_CURSE.PLAYER, src_chara, src_item.item_no) && src_item.equip == 1)
    {
        // 呪われている装備アイテムなら問答無用で結果を返す
        exchange = 2;
        return 1233;    //はずせない
    }
    else if(dq_menu_sub.check_curse_equip(dst_chara, dst_item_pos)) // 呪われているアイテムの上に被せるのも禁止
    {
        exchange = 6;
        return 1235;    // 呪われているので、それは出来ない
    }
    // 主人公以外のアイテムメニューだったらメッセージの種類が違う
    if(src_chara==4 && dst_chara==4) {
		exchange = 5;
        mesNo = 1214;       // そのアイテムは入れ替えできない
    }
    else if(dst_chara==4) {
        mesNo = 1206;       // それ以上アイテムを持てない
        if (src_dead ==true) mesNo = 1207;  // それ以上アイテムを持てない（おまけ）
    }
    else if(src_chara==4) {
        // From character 4 to a character: an empty destination slot (item below 1) is a plain
        // give, an occupied one a swap.
        if(dst_item<1) {
            mesNo = 1208;   // アイテムをあずけますか？
            if (dst_dead ==true) mesNo = 1209;  // アイテムをあずけますか？（おまけ）
        }
        else {
			exchange = 1 ;
            mesNo = 1210;   // アイテムをいれかえますか？
            if (dst_dead ==true) mesNo = 1211;  // アイテムをいれかえますか？（おまけ）
        }
    }
    else {
        // Same holder: exchange 4 for the same slot and 3 for another. The message is 1213 if the
        // holder is dead, else 1215 if the target slot holds an item, else 1212.
        if(src_chara==dst_chara) {
			if( src_item.list_pos==dst_item_pos ) {
				exchange = 4 ;
            }
			else {
				exchange = 3 ;
            }

			mesNo = 1212 ; //装備させますか？
			if( dst_dead==true ) mesNo = 1213 ; //装備させますか？（おまけ）
            else if (dst_item > 0) mesNo = 1215;     // アイテムを装備させますか？
        }
		else if( src_item.item_no>0 && dst_item>0 ) {
			exchange = 1 ;
			mesNo = 1201 ;
			if( src_dead==true && dst_dead==true ) mesNo = 1202 ;
		}
		else if( src_dead==true && dst_dead==true ) {
			mesNo = 1205 ;
		}
		else if( dst_dead == true ) {
			mesNo = 1204 ;
		}
		else if( src_dead == true ) {
			mesNo = 1203 ;
		}
    }
    return mesNo;
}

/// <summary>
/// These five ITEMMAINSEL handlers take no action and each returns 0.
/// </summary>
public static int _KEY_FIELD_CMD_ITEMMAINSEL_KEYINIT_RESET(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    return 0;
}
public static int _KEY_FIELD_CMD_ITEMMAINSEL_KEYINIT(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    return 0;
}
public static int _KEY_FIELD_CMD_ITEMMAINSEL_SELKEY(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    return 0;
}
public static int _KEY_FIELD_CMD_ITEMMAINSEL_OK_2(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    return 0;
}
public static int _KEY_FIELD_CMD_ITEMMAINSEL_CANCEL_2(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    return 0;
}

/// <summary>
/// Shows or hides the common field window used by the hukuro command list.
/// </summary>
public static void hukurocommand_onoff(bool flag) {
	CMenuPartsGroupManager pPman = menu_base.GetMenuPartsMan();
    pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLD_CMN_WINDOW, flag, -1);
}
/// <summary>
/// Opens the hukuro command list: character 4 gets the face highlight, its page 0 is drawn, and the
/// popup in part 10035 is filled from field command strings 130 and 201, placed at (114,310) with
/// its cursor on the current row.
/// </summary>
public static int _KEY_FIELD_CMD_HUKUROCMD_KEYINIT(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    fieldcmd_util.UpdateDrawPartyFaceActive(4);

    fieldcmd_util.UpdateDrawPersonItem(4, 0);
    fieldcmd_util.UpdateDrawFieldNowSelectItemMessDataSyojiList(4, 0);
    fieldcmd_util.UpdateDrawSetNowSelectItemInfo(false);

    fieldcmd_util.UpdateDrawPopupWindowMesMake(eMPTS_UNIQUE_ID.MUID_FRM_FLD_CMN_WINDOW, dq_menu.GetFieldCommandString(130));
    fieldcmd_util.UpdateDrawPopupWindowSetup(10035, dq_menu.GetFieldCommandString(201), -1, -1, 5);

    hukurocommand_onoff(true);

    pPman.SetPos(eMPTS_UNIQUE_ID.MUID_FRM_FLD_CMN_WINDOW, 114, 310);

    fieldcmd_util.UpdateDrawPopupWindowCursor(10035, eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, callarg.p_now.pos.y, true);

    return 1;
}
public static int _KEY_FIELD_CMD_HUKUROCMD_SELKEY(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    return 0;
}
/// <summary>
/// Closes the command window and returns to item selection; the chosen row is not read here.
/// </summary>
public static int _KEY_FIELD_CMD_HUKUROCMD_OK_2(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	hukurocommand_onoff( false ) ;

	callarg.pCtrlIF.SetActiveKey("k_fld_itemsel", true);

	return 1 ;
}
public static int _KEY_FIELD_CMD_HUKUROCMD_CANCEL_2(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    return 0;
}

/// <summary>
/// Opens the second popup (part 10042) with message 149 at (114,234), cursor on the current row.
/// </summary>
public static int _KEY_FIELD_CMD_HUKURO_SEIRI_SEL_KEYINIT(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman)
{
    fieldcmd_util.UpdateDrawPopupWindowMesMake(10042, 149);
    fieldcmd_util.UpdateDrawPopupWindowSetup(10042, dq_menu.GetFieldCommandString(201), -1, -1, 5);

    pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLD_CMN2_WINDOW, true, -1);
    pPman.SetPos(eMPTS_UNIQUE_ID.MUID_FRM_FLD_CMN2_WINDOW, 114, 234);

    fieldcmd_util.UpdateDrawPopupWindowCursor(10042, eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, callarg.p_now.pos.y, true);

    return 1;
}
/// <summary>
/// Wraps the cursor vertically over grid_wh.s1 rows and redraws the popup cursor.
/// </summary>
public static int _KEY_FIELD_CMD_HUKURO_SEIRI_SEL_SELKEY(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman)
{
    callarg.pCtrlIF.CheckOverFlowStatus(callarg.p_now.grid_wh.s1, 0);

    fieldcmd_util.UpdateDrawPopupWindowCursor(10042, eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, callarg.p_now.pos.y, false);

    return 1;
}
/// <summary>
/// The row stays in k_fld_item_hukuroseiri_select, where hukuroseiri_type reads it during
/// execution.
/// </summary>
public static int _KEY_FIELD_CMD_HUKURO_SEIRI_SEL_OK_2(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman)
{
    dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_item_hukuroseiri_exe", false);

    return 1;
}
/// <summary>
/// Closes the second popup and returns to the hukuro command list.
/// </summary>
public static int _KEY_FIELD_CMD_HUKURO_SEIRI_SEL_CANCEL_2(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	pPman.SetVisibilityEx( eMPTS_UNIQUE_ID.MUID_FRM_FLD_CMN2_WINDOW, false, -1 ) ;
	dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_item_hukurocmd_select", false);

	return 1 ;
}

/// <summary>
/// The chosen sort row is used both as an offset from message 1090 and as the argument of
/// SeiriHukuro; row 1 gives message 1091.
/// </summary>
public static int hukuroseiri_type() { 
	return dq_menu.GetMenuCtrlIF().GetEnvOrder("k_fld_item_hukuroseiri_select").pos.y;
}
/// <summary>
/// Resets the step and asks the yes/no question for the chosen sort type, with the default answer
/// at position 1.
/// </summary>
public static int _KEY_FIELD_CMD_HUKURO_SEIRI_EXE_KEYINIT(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	_hukuro_seiri_progress = 0 ;

	CFIELD_CMN_TALKMES_INFO mesInfo = new CFIELD_CMN_TALKMES_INFO();
	mesInfo.SetMesNo(1090 + hukuroseiri_type(), false);
	normal_cmd.SetYesNoInitPosition(1, mesInfo, null);
	normal_cmd._KEY_FIELD_CMD_YESNO_KEYINIT(callarg, pPman, false, 100099);

    return 1;
}
/// <summary>
/// Polls the yes/no prompt each frame. Once it reports a result, all popups and the talk frame
/// close; answer 0 sorts with the chosen type, redraws page 0 of character 4 and resets the item
/// page, and answer 1 returns without sorting. Both go back to item selection.
/// </summary>
public static int _KEY_FIELD_CMD_HUKURO_SEIRI_EXE_ALWAYS(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	switch( _hukuro_seiri_progress ) {
	case 0:
        int ret = normal_cmd._KEY_FIELD_CMD_YESNO_ALWAYS(callarg, pPman);
        if (ret != 0)
        {
            normal_cmd.SetOnOffYesNoFrame(false);
            pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLD_CMN2_WINDOW, false, -1);
            pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLD_CMN_WINDOW, false, -1);
            pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM, false, -1);
        int answer = normal_cmd.GetYesNoAnswer();

        if (answer == 0) {
            dq_main.SaveData.UserData.SeiriHukuro(hukuroseiri_type());
        	dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemsel", false );
            fieldcmd_util.UpdateDrawPersonItem(4, 0);
            normal_cmd.InitItemPage();
        }
        if (answer == 1) {
            pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM, false, -1);
        	dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemsel", false );
        }
        }
		break ;
	case 1 :
        break;
	}

	return 1 ;
}

//--------------------------------

public static void _douguseiri_parts_onoff(bool flag) {
}
public static void setpos_douguseiri_charasel(int y, bool direct) {
}
public static void setparent_douguseiri_itemboard(int party_id) {
}

/// <summary>
/// Opens the dougu seiri holder choice: the hukuro window closes, the target starts at -1 and the
/// cursor is shown. The row limit is the member count, one row past the last member; with 3 members
/// rows 0 to 3 exist and row 3 means every member.
/// </summary>
public static int _KEY_FIELD_CMD_DOUGU_SEIRI_CHARASEL_KEYINIT(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	hukurocommand_onoff( false ) ;

	_dougu_seiri_chara_id = -1;

	_douguseiri_parts_onoff( true ) ;

    pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, true, -1);

    int MenberNum = user_param.CheckNowPartyExistNum();

    int order = callarg.p_now.pos.y;
	if( order<MenberNum ) setparent_douguseiri_itemboard( order ) ;
	setpos_douguseiri_charasel( order, true ) ;

	fieldcmd_util.UpdateDrawPartyFaceWindowAnime(true);
	
    fieldcmd_util.UpdateDrawGuidMessage(true, eGUIDEMES_MODE.GUIDEMES_M_DOUGU_SEIRI, 0);

	callarg.ChangeGridLimit(menu_ctrl.eMKEY_SELDIF_MODE.MKEY_SELDIF_Y, ((user_param.CheckNowPartyExistNum() - 1)+1));
	
	return 1;
}
/// <summary>
/// Moves among the holder rows; on the extra row past the members the four per-member parts (1141
/// to 1144), the hukuro frame, the selected-item piece and the speech bubble are hidden instead of
/// showing one member's board.
/// </summary>
public static int _KEY_FIELD_CMD_DOUGU_SEIRI_CHARASEL_SELKEY(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	callarg.pCtrlIF.CheckOverFlowStatus( callarg.p_now.grid_wh.s1, 0 ) ;

	int MenberNum = user_param.CheckNowPartyExistNum();
	int pos_y = callarg.p_now.GetCrdY();

	setpos_douguseiri_charasel( pos_y, false ) ;

	if(pos_y<MenberNum) {
		setparent_douguseiri_itemboard(pos_y);
	}
	else {
		for(int i=0;i<4;i++) {
			pPman.SetVisibilityEx( (eMPTS_UNIQUE_ID)(1141 + i), false, -1);
		}
		pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLDHUKURO, false, -1 );
        pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_FRM_PCE_NOWSELITEM, false, -1);
        fieldcmd_util.UpdateDrawSetActiveCharaFukidashi_CharaID(false, 0);
	}
    pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_FRM_COMMENT_BOARD, false, -1);
	
	return 1 ;
}
/// <summary>
/// Turns the row into the target: a member row gives that member's character id from the party
/// order, and the extra row gives -1 for all members. Then the yes/no execution key takes over.
/// </summary>
public static int _KEY_FIELD_CMD_DOUGU_SEIRI_CHARASEL_OK_2(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{

	int MenberNum = user_param.CheckNowPartyExistNum();
	int pos_y = callarg.p_now.GetCrdY();
    int user_no = dq_main.SaveData.UserData.GetPartyOrder(pos_y);
	if(MenberNum<=pos_y) _dougu_seiri_chara_id = -1;
	else _dougu_seiri_chara_id = (sbyte)user_no;

    fieldcmd_util.UpdateDrawGuidMessage(false, eGUIDEMES_MODE.GUIDEMES_M_DOUGU_SEIRI, 0);

	fieldcmd_util.UpdateDrawPartyFaceWindowAnime(false);

	callarg.pCtrlIF.SetActiveKey("k_fld_item_douguseiri_exe", false);

	return 1 ;
}
/// <summary>
/// Cancel hides the guide and face animation and returns to the hukuro command list.
/// </summary>
public static int _KEY_FIELD_CMD_DOUGU_SEIRI_CHARASEL_CANCEL_2(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman	
)
{
    fieldcmd_util.UpdateDrawGuidMessage(false, eGUIDEMES_MODE.GUIDEMES_M_DOUGU_SEIRI, 0);

	fieldcmd_util.UpdateDrawPartyFaceWindowAnime(false);

	_douguseiri_parts_onoff( false ) ;

	callarg.pCtrlIF.SetActiveKey("k_fld_item_hukurocmd_select", false);

	return 1 ;
}

/// <summary>
/// Resets the step and asks the sort confirmation (message 1040) with the default answer at
/// position 1.
/// </summary>
public static int _KEY_FIELD_CMD_DOUGU_SEIRI_EXE_KEYINIT(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	_dougu_seiri_progress = 0 ;

	CFIELD_CMN_TALKMES_INFO mesInfo = new CFIELD_CMN_TALKMES_INFO();
	mesInfo.SetMesNo(1040, false);
	normal_cmd.SetYesNoInitPosition(1, mesInfo, null);
	normal_cmd._KEY_FIELD_CMD_YESNO_KEYINIT(callarg, pPman, false, 100099);

    return 1;
}
/// <summary>
/// Polls the confirmation each frame. On yes the chosen holder, or every party member for -1, gets
/// SeiriCharaItem and a redraw; the item page is reset and message 1041 is shown before returning
/// to item selection. On no the parts close and item selection resumes.
/// </summary>
public static int _KEY_FIELD_CMD_DOUGU_SEIRI_EXE_ALWAYS(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	switch( _dougu_seiri_progress ) {
	case 0 :
        int ret = normal_cmd._KEY_FIELD_CMD_YESNO_ALWAYS(callarg, pPman);
        if (ret != 0)
        {
            normal_cmd.SetOnOffYesNoFrame(false);
            pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLD_CMN2_WINDOW, false, -1);
            pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLD_CMN_WINDOW, false, -1);
            pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, false, -1);
            pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM, false, -1);

        int answer = normal_cmd.GetYesNoAnswer();

        if (answer == 0) {
            CUserData user = dq_main.SaveData.UserData;

            if (_dougu_seiri_chara_id < 0)
            {
                // Walks character ids 0 to 3, not party rows, and skips ids not in the party now.
                for (int i = 0; i < 4; i++)
                {
                    if (!user.CheckCharaNowParty(i)) continue;
                    user.SeiriCharaItem(i);
                    fieldcmd_util.UpdateDrawPersonItem(i, 0);
                }
                for (int i = 0; i < 4; i++)
                {
                    pPman.SetVisibilityEx((eMPTS_UNIQUE_ID)(1141 + i), false, -1);
                }
                fieldcmd_util.UpdateDrawSetActiveCharaFukidashi_CharaID(false, 0);
            }
            else
            {
                user.SeiriCharaItem(_dougu_seiri_chara_id);
                fieldcmd_util.UpdateDrawPersonItem(_dougu_seiri_chara_id, 0);
            }

            normal_cmd.InitItemPage();

            CFIELD_CMN_TALKMES_INFO mesInfo = new CFIELD_CMN_TALKMES_INFO();
            mesInfo.SetMesNo(1041, true);
            normal_cmd.SetTalkFunc(mesInfo, "k_fld_itemsel", false, null, 1);
        }
        if (answer == 1) {
            _douguseiri_parts_onoff( false );
            pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM, false, -1);
			dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemsel", false);
        }
        }
		break ;
	case 1 :
        break;
	}

    return 1;
}

/// <summary>
/// Resets the page limit; the cancel handler calls this too so a later entry starts without a
/// limit.
/// </summary>
public static int _KEY_FIELD_CMD_ITEMSEL_KEYINIT_RESET(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    normal_cmd.item_page_limit = 0;
	return 0 ;
}
public static int _KEY_FIELD_CMD_ITEMSEL_KEYINIT(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	return 0 ;
}
public static int _KEY_FIELD_CMD_ITEMSEL_LRPUSH(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    return 0;
}
public static int _KEY_FIELD_CMD_ITEMSEL_SELKEY(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	return 0 ;
}
/// <summary>
/// An empty slot (item below 1) leaves the cursor where it is but still returns 1; otherwise the
/// item window animation stops and the command list key takes over.
/// </summary>
public static int _KEY_FIELD_CMD_ITEMSEL_OK_2(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    int item_no = get_now_selected_itemsel_itemno();
    if (item_no < 1) return 1;
    
    fieldcmd_util.UpdateDrawFieldItemWindowAnime(false);

	menuutil.DqSetMenuKeyCtrlEnv( 0 ) ;

	dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemcmd", false ) ;
	return 1 ;
}
/// <summary>
/// Leaving item selection: page limit reset, page 0 of the current holder redrawn, active slot
/// frame hidden, then back to the folder bar.
/// </summary>
public static int _KEY_FIELD_CMD_ITEMSEL_CANCEL_2(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    _KEY_FIELD_CMD_ITEMSEL_KEYINIT_RESET(callarg, pPman);

    fieldcmd_util.UpdateDrawPersonItem(normal_cmd.now_selected_charaid_itemmode(), 0);
    menuutil.DqSetMenuKeyCtrlEnv( 0 ) ;
    pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_ITEMBORAD_ACTIVEWAKU, false, -1 ) ;
    normal_cmd.ReturnFieldMainKey() ;

    return 1;
}
public static int _KEY_FIELD_CMD_ITEMCMD_KEYINIT(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    return 0;
}
public static int _KEY_FIELD_CMD_ITEMCMD_SELKEY(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    return 0;
}
/// <summary>
/// Runs the command chosen in the item command list. check_equip_statusMesNo fills item_command so
/// that the row number maps to a command, and the selected item is then used, handed over,
/// equipped, removed or discarded. who_exe is the holder, clamped to 4 when outside 0 to 3, and who
/// is the acting character: the first living member when the holder is 4, else the holder.
/// </summary>
public static int _KEY_FIELD_CMD_ITEMCMD_OK_2(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	CUserData user = dq_main.SaveData.UserData ;
    int list_pos = now_selected_itemsel_position();
    int select_no = callarg.GetCrdNow(menu_ctrl.eMKEY_SELDIF_MODE.MKEY_SELDIF_Y);

    dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND[] item_command = new dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND[16];

    // The command table is filled before the empty-slot check, so it depends only on holder and
    // position.
    dq_menu_sub.check_equip_statusMesNo(normal_cmd.now_selected_charaid_itemmode(), list_pos, 0, ref item_command);

    int item_no = get_now_selected_itemsel_itemno();
    if (item_no < 1) return 1;

	USECMD_ITEM_INFO itemcmd = normal_cmd.usecmd_item_info;
    
    itemcmd.who_exe = normal_cmd.now_selected_charaid_itemmode();

    if (itemcmd.who_exe < 0 || 4 <= itemcmd.who_exe) itemcmd.who_exe = 4;
	if( itemcmd.who_exe==4 ) {
		itemcmd.who = user_param.GetPartyLiveTop() ;
    } else {
        itemcmd.who = itemcmd.who_exe;
    }

    // list_no is the holder-relative position, already converted to a hukuro index for holder 4.
    itemcmd.list_no = list_pos;

    switch (item_command[select_no])
    {
        case dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_USE:
			// The battle manager is prepared so the acting character's battle info exists; the
			// item's normal action is copied into it and its default parameters applied. A missing
			// action or info ends the case without any key change.
			normal_cmd.make_battle_manager() ;

			BTL_CHARA_INFO info = dq_battle.btlChrMan.GetCharaInfoPtrScene( itemcmd.who ) ;
			ACTION_DATA action ;

			int action_id = itemdata.GetActionNormalID(item_no);

			action = dq_menu.getActionData((ACTION_LIST_E)action_id);
			if ((CppClass)action == (CppClass)null) break;

            if((CppClass)info == (CppClass)null) break;

			info.ai_params.action_id = (ACTION_LIST_E)action_id;

			btl_chrinfo.set_action_default_info(info.ai_params, action);

			// The item number, holder and position are stored on the actor's status so the later
			// effect knows which item and slot were used.
			info.sts_param.use_item_no = -1;
			info.sts_param.use_item_no = (short)item_no;
			info.sts_param.use_item_who = (short)itemcmd.who_exe;
			info.sts_param.use_item_pos = (short)itemcmd.list_no;

			// A dead holder other than 4 gets message 1034 with its name and the item, and the
			// talk returns to k_fld_item_main.
			if(itemcmd.who_exe != 4 && user.GetHp(itemcmd.who_exe,GETUSER_PARAM.GETUSER_PARAM_NOW) <=0) {
                // 使おうとしているのが主人公じゃない人で、その人が瀕死中だったらエラー
                pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, false, -1);
                fieldcmd_util.UpdateDrawItemCommandFrame(false);
                CFIELD_CMN_TALKMES_INFO mesInfo = new CFIELD_CMN_TALKMES_INFO();
                mesInfo.SetCharaNameScene(0, itemcmd.who_exe);
                mesInfo.SetGameItemNo(1, item_no);
                mesInfo.SetMesNo(1034, false);
                normal_cmd.SetTalkFunc(mesInfo, "k_fld_item_main", false, new C_KEY_FIELD_CMD_TALKMESS.TALKMES_RETKEY(normal_cmd._TALKMES_RETKEY_FLDMAIN), 1);
			} else {

                // Items 277 and 203: in battle test-play the jump number is set to 10 and a
                // failure is recorded before the use runs; otherwise a passing check_rula_ability
                // records success and goes to the jump key. If neither applies, the target
                // dispatch below handles the item.
                if (item_no == 277 || item_no == 203)
                {
                    if(mloop_sub.GetGameShowMode() == eTESTPLAY_MODE.TESTPLAY_BTL)
                    {
                        fldcmd_tactics._rula_jump_no = 10;

                        SetItemCmdActionResult(item_no, action_id, dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_FAILURE);

                        fieldcmd_util.UpdateDrawItemCommandFrame(false);

                        dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemcmd_use", true);
                        break;
                    }

                    if (fldcmd_tactics.check_rula_ability(0, item_no) != 0)
                    {
                        SetItemCmdActionResult(item_no, action_id, dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_SUCCESS);

                        //ルラフェンへジャンプ
                        dq_menu.GetMenuCtrlIF().SetActiveKey("k_field_jumpto", true);
                        break;
                    }
                }

                // 疲労回復の杖
                if (item_no == 347 || item_no == 348)
                {
                    normal_cmd.SetDrawCommandAfterActionMessage(normal_cmd.eCMDAFTER_ACTIONMES.TOKAGE_EKISU);
                    dq_menu.GetMenuDriver().Drive(ME_E.ME_AKANE, true);
                }
				else if( item_no==364/*アイテムけんさく君*/ ) {
                    fieldcmd_util.UpdateDrawItemCommandFrame(false);
                    pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, false, -1);
                    pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM, true, -1);
                    CMessage mes = pPman.GetAssignMessCls(eMPTS_UNIQUE_ID.MUID_FRM_TALKMES);
                    CFIELD_CMN_TALKMES_INFO mesInfo = new CFIELD_CMN_TALKMES_INFO();
                    if (itemcmd.who_exe == 4)
                    {
                        mesInfo.SetCharaNameScene(0, user_param.GetPartyLiveTop());
                    } else {
                        mesInfo.SetCharaNameScene(0, itemcmd.who_exe);
                    }
                    mesInfo.SetMesNo(9020, false);
                    mesInfo.UpdateMess(mes, false);
                    dq_menu.GetMenuDriver().Drive(ME_E.ME_FLD_CMD_YAMABIKO_HUE, true);
                }
                else if (itemcmd.who_exe == 4 && item_no == 228)
                {
                    fieldcmd_util.UpdateDrawItemCommandFrame(false);

                    SetItemCmdActionResult(item_no, action_id, dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_UNKNOWN);

                    dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemcmd_target_sel", true);
                }
				else
				{
				// Other items are routed by the action's target direction and range: NONE/NONE,
				// ME/ONE and ALLY with ALL, ONE_RANDOM, TWO_RANDOM or TWO run at once, and
				// ALLY/ONE asks for a target first. Any other combination leaves the active key
				// unchanged.
				int direction = (byte)action.direction;
				int range     = (byte)action.range;
				if (direction == (byte)TARGET_DIR.NONE &&
					range     == (byte)TARGET_RANGE.NONE)
				{
                    SetItemCmdActionResult(item_no, action_id, dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_UNKNOWN);

                    fieldcmd_util.UpdateDrawItemCommandFrame(false);

                    dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemcmd_use", true);
                }
                else if(direction == (byte)TARGET_DIR.ME &&
                    range == (byte)TARGET_RANGE.ONE)
                {
                   SetItemCmdActionResult(item_no, action_id, dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_UNKNOWN);

                   fieldcmd_util.UpdateDrawItemCommandFrame(false);

                   dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemcmd_use", true);
                }
                else
                {
                    if(direction == (byte)TARGET_DIR.ALLY &&
                    (range == (byte)TARGET_RANGE.ALL || range == (byte)TARGET_RANGE.ONE_RANDOM || range == (byte)TARGET_RANGE.TWO_RANDOM || range == (byte)TARGET_RANGE.TWO))
                    {
                           SetItemCmdActionResult(item_no, action_id, dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_UNKNOWN);

                           fieldcmd_util.UpdateDrawItemCommandFrame(false);

                           dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemcmd_use", true);
                           break;
                    }

                    if(direction == (byte)TARGET_DIR.ALLY &&
                    range == (byte)TARGET_RANGE.ONE)
                    {
                        // 選んだアイテムの対象選択画面をだす
                        fieldcmd_util.UpdateDrawItemCommandFrame(false);
                        SetItemCmdActionResult(item_no, action_id, dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_UNKNOWN);
                        dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemcmd_target_sel", true);
                    }
                }
                }
			}
            break;
        // Handing over starts through a menu-driver event instead of a key change.
        case dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_TRANSFER:
            dq_menu.GetMenuDriver().Drive(ME_E.ME_HUKURO_TO_BUSS, true);
            break;
        case dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_EQUIP:
            dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemcmd_equip", true);
            break;
        case dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_REMOVE:
            dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemcmd_remove", true);
            break;
        // Items with bit 8 set cannot be discarded: message 1012 is shown and control returns to
        // the command list.
        case dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_DISCARD:
            if (itemdata.IsCheckItemBit(item_no, 8) != 0)
            {
                pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, false, -1);
                fieldcmd_util.UpdateDrawItemCommandFrame(false);
                CFIELD_CMN_TALKMES_INFO mesInfo = new CFIELD_CMN_TALKMES_INFO();
                mesInfo.SetMesNo(1012, false);
                normal_cmd.SetTalkFunc(mesInfo, "k_fld_itemcmd", false, null, 1);
            }
            else
            {
            dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_trush", true);
            }
            break;
        // No usable command for the row: the frame closes and item selection resumes.
        case dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_NOTHING:
        default:
            fieldcmd_util.UpdateDrawItemCommandFrame(false);
            dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemsel", false);
            break;
    }
    return 1;
}
public static int _KEY_FIELD_CMD_ITEMCMD_CANCEL_2(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    return 0;
}

/// <summary>
/// Target row of the selection key converted through the party order into a character id.
/// </summary>
public static int get_itemcmd_usetarget_charaid() {
    int st_pos = dq_menu.GetMenuCtrlIF().GetEnvOrder("k_fld_itemcmd_target_sel").pos.y;
    return (int)dq_main.SaveData.UserData.GetPartyOrder(st_pos);
}

public static void setpos_itemcmd_usetarget_position(int order, bool direct)
{

}

/// <summary>
/// The row limit is the member count minus one, the last valid index, so with 3 members rows 0 to 2
/// exist.
/// </summary>
public static int _KEY_FIELD_CMD_ITEMCMD_TARGETSEL_KEYINIT(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    callarg.ChangeGridLimit(menu_ctrl.eMKEY_SELDIF_MODE.MKEY_SELDIF_Y, user_param.CheckNowPartyExistNum() - 1);

    pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_CHRSEL_SUBWIN, true, -1);

    fieldcmd_util.UpdateDrawPartyFaceSubWindowAnime(true);

    setpos_itemcmd_usetarget_position(callarg.p_now.pos.y, true);

    return 1;
}
public static int _KEY_FIELD_CMD_ITEMCMD_TARGETSEL_SELKEY(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    return 0;
}
/// <summary>
/// The chosen row is stored as the target list id in the HEROES group on the actor's battle info;
/// it is a party row, and the decide step turns it back into a character through GetPartyOrder for
/// items 288 and 329.
/// </summary>
public static int _KEY_FIELD_CMD_ITEMCMD_TARGETSEL_OK_2(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	BTL_CHARA_INFO info = dq_battle.btlChrMan.GetCharaInfoPtrScene(normal_cmd.usecmd_item_info.who);

	info.ai_params.target_group_id = GROUP_ID.HEROES;
	info.ai_params.target_group_list_id = callarg.GetCrdNow(menu_ctrl.eMKEY_SELDIF_MODE.MKEY_SELDIF_Y);

    dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemcmd_use", true);

    return 1;
}
/// <summary>
/// Cancel hides the target window and markers and goes back to item selection rather than to the
/// command list.
/// </summary>
public static int _KEY_FIELD_CMD_ITEMCMD_TARGETSEL_CANCEL_2(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    fieldcmd_util.ActiveSpellTargetBlueMarker(-1);

    pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_CHRSEL_SUBWIN, false, -1);

    fieldcmd_util.UpdateDrawPartyFaceSubWindowAnime(false);

    dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemsel", false);

    return 1;
}

/// <summary>
/// Records the pending use; item and action numbers are narrowed to short for storage.
/// </summary>
public static void SetItemCmdActionResult(int item_no, int action_id, dq_dat_def.RESERVED_RESULT_E ret)
{
    item_action_itemno = (short)item_no;
    item_action_id = (short)action_id;
    item_action_result = ret;
}
public static int GetItemCmdActionItemNo()
{
    return (int)item_action_itemno;
}
public static int GetItemCmdActionID()
{
    return (int)item_action_id;
}
public static dq_dat_def.RESERVED_RESULT_E GetItemCmdActionResult()
{
    return item_action_result;
}

/// <summary>
/// Decides the final result of the recorded use, then starts playback. The pending result is copied
/// to field_use_item and overridden for some item numbers; after that the play-data messages are
/// built from the final result, a character model load is started if needed, and the field effect
/// begins. A non-zero start result ends the round and leaves through ME_STAY.
/// </summary>
public static int _KEY_FIELD_CMD_ITEMUSE_DECIDE_KEYINIT(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	dqCScene pScene = dq_menu.GetCmdEnvInfo().GetScene();

    BTL_CHARA_INFO info = dq_battle.btlChrMan.GetCharaInfoPtrScene(normal_cmd.usecmd_item_info.who);

    field_use_item.action_error_result = item_action_result;
    demo_kimera_failer = false;

    // Item 228 from holder 4: a dead target gets message 1034 and the handler returns before any
    // play data is built. Otherwise the target itself gets the action aimed at itself with the
    // item's slot recorded, and the first living member, who was made the actor in the command
    // step, has its action cleared when it differs from the target.
    if (item_action_itemno == 228 && normal_cmd.usecmd_item_info.who_exe == 4/*主人公(仲間)*/)
    {
        int who = get_itemcmd_usetarget_charaid();
        if (dq_main.SaveData.UserData.GetHp(who, GETUSER_PARAM.GETUSER_PARAM_NOW) <= 0)
        {
            CFIELD_CMN_TALKMES_INFO mesInfo = new CFIELD_CMN_TALKMES_INFO();
            mesInfo.SetCharaNameScene(0, who);
            mesInfo.SetGameItemNo(1, 228);    // オノリーリング
            mesInfo.SetMesNo(1034, false);
            normal_cmd.SetTalkFunc(mesInfo, "k_fld_itemsel", false, null, 1);
            return 1;
        }

        BTL_CHARA_INFO optionbx = null;
        optionbx = dq_battle.btlChrMan.GetCharaInfoPtrScene(who);
        optionbx.ai_params.action_id = ACTION_LIST_E.ONORI_RING;
        optionbx.ai_params.direction = TARGET_DIR.ME;
        optionbx.ai_params.range     = TARGET_RANGE.ONE;
        
        optionbx.sts_param.use_item_no = 228;
        optionbx.sts_param.use_item_who = 4;
        optionbx.sts_param.use_item_pos = (short)normal_cmd.usecmd_item_info.list_no;

        int top = user_param.GetPartyLiveTop();
        if (top != who)
        {
            BTL_CHARA_INFO option = null;
            option = dq_battle.btlChrMan.GetCharaInfoPtrScene(top);

            option.ai_params.action_id = ACTION_LIST_E.NULL;
            option.ai_params.direction = TARGET_DIR.NONE;
            option.ai_params.range = TARGET_RANGE.NONE;
        }
    }

    // These items always count as a success, whatever result was recorded when the command was
    // chosen.
    if (item_action_itemno == 278)//炎の指輪の時
    {
        field_use_item.action_error_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_SUCCESS;
        item_action_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_SUCCESS;
    }

	if( item_action_itemno==328 ) {	/* 中回復の杖 */
        field_use_item.action_error_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_SUCCESS;
        item_action_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_SUCCESS;
    }

	if( item_action_itemno==327 ) {	/* トバルーの杖 */
		field_use_item.action_error_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_SUCCESS;
        item_action_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_SUCCESS;
    }

	// Item 357 succeeds unless the RYUUGA save flag is set; item 360 succeeds unless
	// CheckAnkokuTaijyuHa is true.
	if( item_action_itemno==357 ) {	/* 時間旅行の杖 */
		field_use_item.action_error_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_SUCCESS;
        item_action_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_SUCCESS;
		if( dq_main.SaveData.GetBitFlag( SaveBitType.RYUUGA  ) ) {
			field_use_item.action_error_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_FAILURE;
            item_action_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_FAILURE;
        }
    }

	if( item_action_itemno==360 ) {	/* 暗黒大地獄の杖 */
		field_use_item.action_error_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_SUCCESS;
        item_action_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_SUCCESS;
		if( field_use_item.CheckAnkokuTaijyuHa() ) {
			field_use_item.action_error_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_FAILURE;
            item_action_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_FAILURE;
        }
    }

	// Item 301 changes only the value passed to field_use_item; item_action_result keeps the
	// recorded value.
	if( item_action_itemno==301 ) {	/* あんみんレンズ */
		field_use_item.action_error_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_SUCCESS;
    }
	// Items 288 and 329 fail by default and succeed only when battle info exists and the character
	// at the chosen target row can still gain a skill.
	if( item_action_itemno==288/*奇跡の碑文*/ || item_action_itemno==329/*暗黒の碑文*/ ) {	/* 奇跡の碑文／暗黒の碑文 */
		field_use_item.action_error_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_FAILURE;
        item_action_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_FAILURE;
		if( info!=null ) {
			int ukeZikanTaisho = dq_main.SaveData.UserData.GetPartyOrder(info.ai_params.target_group_list_id); // 受け時間の対象仲間
			if( field_use_item.CheckSkillUpEnable(ukeZikanTaisho) ) {
				field_use_item.action_error_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_SUCCESS ;
                item_action_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_SUCCESS;
            }
        }
    }

	// Item 359 succeeds unless CheckRoolaBoot refuses, in which case the action becomes the
	// failure variant and the effect result becomes UNKNOWN; item_action_result is not changed
	// here.
	if( item_action_itemno==359/*せんこうタマ*/ ) {
		field_use_item.action_error_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_SUCCESS ;

		int target ;
		if( dq_evboot.CheckRoolaBoot( pScene, DQ_CMDENDACT.DQ_CMDENDACT_TAMASHI, -1, false, out target )==false ) {
		info.ai_params.action_id = ACTION_LIST_E.SINCHOU_TAMASHI_FAILURE;
				field_use_item.action_error_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_UNKNOWN ;
        	}
    }

	// Items 277 and 203 check the jump with _rula_jump_no. A refusal with code 3 switches to the
	// item's failure action and sets both results to UNKNOWN; any other refusal code sets
	// item_action_result to FAILURE and leaves the effect result at SUCCESS.
	if( item_action_itemno==277/*キメラのつばさ*/ || item_action_itemno==203/*かぜのぼうし*/ ) {
		field_use_item.action_error_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_SUCCESS ;

		int code ;
		if( dq_evboot.CheckRoolaBoot( pScene, DQ_CMDENDACT.DQ_CMDENDACT_RULA, fldcmd_tactics._rula_jump_no, false, out code )==false ) {
			if( code==3 ) { /* 戦闘不能 */
				if (item_action_itemno == 277)
				{
					info.ai_params.action_id = ACTION_LIST_E.KIMERA_WING_FAILURE;
					field_use_item.action_error_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_UNKNOWN;
                    item_action_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_UNKNOWN;
                }
				else if (item_action_itemno == 203)
				{
					info.ai_params.action_id = ACTION_LIST_E.KAZE_HAT_FAILURE;
					field_use_item.action_error_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_UNKNOWN;
                    item_action_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_UNKNOWN;
                }
				else
				{
					info.ai_params.action_id = ACTION_LIST_E.KIMERA_WING_FAILURE;
					field_use_item.action_error_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_UNKNOWN;
                    item_action_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_UNKNOWN;
                }

                // When the game show mode is above zero, the wing failure action is swapped for
                // its demo variant and demo_kimera_failer is set.
                if (0 < (int)mloop_sub.GetGameShowMode() && info.ai_params.action_id == ACTION_LIST_E.KIMERA_WING_FAILURE)
                {
                    info.ai_params.action_id = ACTION_LIST_E.KIMERA_WING_FAILURE_DEMO;
                    demo_kimera_failer = true;
                }
            } else {
                item_action_result = dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_FAILURE;
            }
        }
    }

	pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, false, -1);
    fieldcmd_util.UpdateDrawPartyFaceSubWindowAnime(false);

	menu_parts_utl.InitSaveStatusUpdateInfo() ;

	// The play data is built only after every override above, so the messages match the final
	// item_action_result.
	bool msg_exists = normal_cmd.begin_playdata_make( 1, item_action_result ) ;
	normal_cmd._msg_exists = msg_exists;

    FIELD_CMD_ITEMUSE_NeedCharaBuild = false;
	// The model load starts here; the ALWAYS step waits for it and then calls
	// change_control_chara.
	if (dq_menu.IsNeedLoad_change_control_chara(pScene))
	{
		// キャラ装備モデルをロード開始
		dq_menu.Load_change_control_chara(pScene);
		FIELD_CMD_ITEMUSE_NeedCharaBuild = true;
	}

	// フィールドアイテム時：開始
	int effect_result = field_use_item.StartFieldItemUse( pScene, (int)item_action_itemno );
	if (effect_result != 0)
	{
        dq_battle.BtlMess.RoundEnd(true);
        dq_menu.GetMenuDriver().Drive(ME_E.ME_STAY, true);
    return 1;
}

return 1;
}
/// <summary>
/// Runs each frame until the use finishes. A result of 0 from CheckFieldItemAction ends the frame
/// at once; otherwise the battle messages are stepped, and when they are done, any key input has
/// arrived and any model load has finished, the use ends and EndFieldItemUse's result picks where
/// the menu goes next.
/// </summary>
public static int _KEY_FIELD_CMD_ITEMUSE_DECIDE_ALWAYS(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	dqCScene pScene = dq_menu.GetCmdEnvInfo().GetScene();

	// フィールドアイテム時：処理中
	bool act_end = field_use_item.CheckFieldItemAction( pScene )==0;

	if( act_end ) {
		return 1 ;
	}

	bool nomes = false ;
	bool flag_key = false ;
	bool msg_end = false ;
	// Without messages the wait counts as ended and keyed at once, so only the model load can hold
	// the ending back.
	if( normal_cmd._msg_exists ) {
		dq_battle.BtlMess.KeyInput() ;
		flag_key = dq_battle.BtlMess.IsKeyInput() ;
		if( dq_battle.BtlMess.CheckAllEnd() ) {
			nomes = true ;
			msg_end = true ;
		}
		else {

		}
	} else {
		nomes = true ;
		flag_key = true ;
		msg_end = true ;
	}

    // model_wait is false only while the character model started in the decide step is still
    // loading.
    bool model_wait = true;
	if (FIELD_CMD_ITEMUSE_NeedCharaBuild)
	{
		if( dq_menu.IsLoading_change_control_chara() ) {
            model_wait = false;
		}
		else {
            model_wait = true;
		}
	}

	if( nomes ) {
		if( msg_end && flag_key && model_wait) {
			fieldcmd_util.ActiveSpellTargetBlueMarker(-1);
            pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_CHRSEL_SUBWIN, false, -1);
			if( FIELD_CMD_ITEMUSE_NeedCharaBuild ) {
				// キャラ装備換え実行
				dq_menu.change_control_chara(pScene,dq_menu.change_control_charaPtr);
                dq_menu.change_control_charaPtr = (FileBytePtr)BytePtr.Null;
			}

			// フィールドアイテム時：終了
            int effect_result = field_use_item.EndFieldItemUse(pScene);
			// Result 1 ends the round and leaves the menu: ME_STAY, except after a KILLER_PANTHER
			// end action, where ME_STAY applies only when not in ride mode with endvol[0] equal to
			// 1 and ME_AKANE applies otherwise.
			if (effect_result == 1)
            {
		dq_battle.BtlMess.RoundEnd(true);
                if (dq_menu.DQCmdArg.endact == DQ_CMDENDACT.DQ_CMDENDACT_KILLER_PANTHER)
                {
            // キラーパンサーの移動の時は、タクティクス行動じゃないのでタクティクス行動にもどる
                    if (!ride_obj.IsRideMode() && dq_menu.DQCmdArg.endvol[0] == 1)
                    {
                        dq_menu.GetMenuDriver().Drive(ME_E.ME_STAY, true);
                    }
                    else
                    {
                        dq_menu.GetMenuDriver().Drive(ME_E.ME_AKANE, true);
                    }
        }
        else
        {
                    // 今のところ、移動呪文以外に強制イベントはない。
                    dq_menu.GetMenuDriver().Drive(ME_E.ME_STAY, true);
			}
			return 1;
            }
            else if (effect_result == 2)
            {
                // 薬草食べて体力が減った
                normal_cmd.SetDrawCommandAfterActionMessage(normal_cmd.eCMDAFTER_ACTIONMES.SEISUI);
                normal_cmd.SetDrawCommandAfterActionID(697);
                dq_menu.GetMenuDriver().Drive(ME_E.ME_AKANE, true);
            }
            else if (effect_result == 3)
            {
                // 会話用のイベントをセット
                if (StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get() != null)
                {
                    StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().SetStartMenuEventDrivenBegin(false);
                }
                dq_menu.GetMenuDriver().Drive(ME_E.ME_TOSENSEN, true);
                return 1;
            }
            else if (effect_result == 4)
            {
                // 地図用のイベントをセット
                if (StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get() != null)
                {
                    StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().SetStartMenuMapEventDrivenBegin();
                }
            dq_battle.BtlMess.RoundEnd(true);
                dq_menu.GetMenuDriver().Drive(ME_E.ME_SENSEN_MAP, true);

                return 1;

            }
            else if (effect_result == 10)
            {
                // 会話用のイベントをセット
                if (StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get() != null)
                {
                    StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().SetStartMenuEventDrivenBegin(false);
                }
                dq_menu.GetMenuDriver().Drive(ME_E.ME_TOUKASAN, true);
            }

    // Shared ending for the remaining results: round closed, status redrawn, cursor shown, and for
    // holder 4 the actor reset to the first living member.
    dq_battle.BtlMess.RoundEnd(true);

        fieldcmd_util.UpdateDrawPersonSts() ;
            pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, true, -1);
            if (normal_cmd.usecmd_item_info.who_exe == 4)
        {
                normal_cmd.usecmd_item_info.who = user_param.GetPartyLiveTop();
        }

            // 主人公か、仲間が一人以上生きている場合には通常通りアイテム画面に戻す。
            int alive_num = dq_main.SaveData.UserData.CountNumChara(normal_cmd.usecmd_item_info.who_exe);

            // Below 1, the holder's page 0 is redrawn and the menu moves back one folder;
            // otherwise the page is checked, the list redrawn and the cursor put back on its cell,
            // for example list position 6 at column 2, row 1.
            if (alive_num < 1)
            {
                // 仲間が全滅していた場合カーソルを一つ前にもどしてアイテムモードを抜ける

                fieldcmd_util.UpdateDrawPersonItem(normal_cmd.usecmd_item_info.who_exe, 0);
                normal_cmd.setpos_maincategory_cursor(1, normal_cmd.now_selected_charaid_itemmode(), true);
                normal_cmd.ReturnFieldMainKey(1);
            }
            else
            {
                normal_cmd.CheckItemPage(normal_cmd.now_selected_charaid_itemmode());
                //使ったアイテムの後ろを参照しているとページが消えてしまう場合があるのでアイテムリストを再作成
                fieldcmd_util.UpdateDrawPersonItem(normal_cmd.usecmd_item_info.who_exe, 0);
                dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemsel", false);

                int now_pos = now_selected_itemsel_listposition();
                fieldcmd_util.setpos_itemselect_position(now_pos % 4, now_pos / 4, normal_cmd.now_selected_charaid_itemmode(), false, (100099), (1157), 0.6f);
            }
		}
	}
    else
    {
        // While the messages run, status updates are committed when the current message list has
        // no next entry, and the list advances one step when its end is reached.
        if ((CppClass)dq_battle.BtlMess.GetMesListNow() != (CppClass)null)
        {
            if (!(bool)(CppClass)dq_battle.BtlMess.GetMesListNow().next)
            {
                menu_parts_utl.CompStatusUpdateInfo(0);
            }
        }

        if (dq_battle.BtlMess.CheckEnd() != 0)
        {
            dq_battle.BtlMess.StepNext(1);
	}
    }

	return 1 ;
}

/// <summary>
/// Reserves or frees the shield buffer for a unit and returns true; it returns false and does
/// nothing when the current map needs the shield. The ALLOC address is the stack base plus the
/// remaining size minus 2750 minus 1000, so with 10000 bytes remaining it is the base plus 6250.
/// Callers pass the returned value to LoadCheck as its shield flag.
/// </summary>
public static bool NotNeedSheildAera(fldcmd_item.NOT_SHIELD_MODE mode, int unit_id)
{
	_equip_shield_used = false ;

    if (dq_mainchara.IsNeedSheidMap())
    {
        return false;
    }

	mgCStack stack = (mgCStack)dq_menu.GetCmdEnvInfo().getStack() ;

	switch( mode ) {
	case fldcmd_item.NOT_SHIELD_MODE.NSM_ALLOC :
		_equip_shield_used = true ;
		object ptr = stack.GetAddress() + stack.GetRemain() - DQ_CHARA_SHIELD_BUFF - 1000;
		dq_mainchara.AllocMainCharaShieldStack( unit_id, (BytePtr)ptr);
		break ;
	case fldcmd_item.NOT_SHIELD_MODE.NSM_RELEASE :
		_equip_shield_used = false ;
		dq_mainchara.DqDeAttachShield( dq_menu.GetCmdEnvInfo().GetScene(), unit_id );
		dq_mainchara.AllocMainCharaShieldStack( unit_id, BytePtr.Null );
		break ;
	}
	return true ;
}

/// <summary>
/// True only when the model is to be shown and the item type is 1 or 3.
/// </summary>
public static bool IsEquipChangeModelDisplay( bool model_display, int target_item_type, bool equip ) {
	if( model_display==false ) return false ;

	if( target_item_type == 1 ||
		target_item_type == 3 ) {
		return true ;
	}
	return false ;
}
/// <summary>
/// Only clears the shield flag; rotation needs no other setup here.
/// </summary>
public static void init_equip_model_rotation( CMenuPartsGroupManager pPman ) {
	_equip_shield_used = false ;
}
/// <summary>
/// Releases the shield buffer of the acting character; this happens at the end of both equip and
/// remove even when no buffer was reserved, with the same map check applied.
/// </summary>
public static void finish_equip_model_rotation( dqCScene pScene ) {
	NotNeedSheildAera(	fldcmd_item.NOT_SHIELD_MODE.NSM_RELEASE,
						normal_cmd.usecmd_item_info.who ) ;
}

public static void ctrl_equip_model_rotation() {

    return;
}
    public static void on_equip_model()
	{
	}

/// <summary>
/// Equips the selected item on the acting character and starts the message and model load. kind is
/// a bit mask of who may equip the item, tested with 1 &lt;&lt; who: with who 2 the bit is 4, and
/// kind 5 has it, so the item is equipped. A character other than 0 whose piece of that slot type
/// is cursed gets a curse sound with message 1235 and no change, returning with progress still at
/// MESWAIT.
/// </summary>
public static int _KEY_FIELD_CMD_EQUIP_KEYINIT(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	_equip_progress = FIELD_EQUIP_PROGRESS_ID.FIELD_EQUIP_PROG_MESWAIT ;

	_equip_curse_delay_flag = false ;
	_equip_curse_shield_on = false ;

	fieldcmd_util.UpdateDrawItemCommandFrame( false ) ;
    pPman.SetVisibilityEx( eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, false, -1 ) ;

	int item_no = get_now_selected_itemsel_itemno() ;
	dqCScene pScene = dq_menu.GetCmdEnvInfo().GetScene() ;

	CUserData pUser = dq_main.SaveData.UserData ;

	// 対象者と、交換＆装備アイテムの準備
	USECMD_ITEM_INFO usecmd_item_info = normal_cmd.usecmd_item_info;

	CMessage zmes = pPman.GetAssignMessCls( eMPTS_UNIQUE_ID.MUID_FRM_TALKMES ) ;
	int kind = itemdata.IsEquipWeaponItem(item_no);
	CFIELD_CMN_TALKMES_INFO mesInfo = new CFIELD_CMN_TALKMES_INFO();
	mesInfo.SetCharaNameScene(2, usecmd_item_info.who);
	mesInfo.SetGameItemNo(0, item_no);
	int now_equip_item = pUser.GetNowEquipNo(usecmd_item_info.who, user_param.equip_type_convert2(item_no));
	mesInfo.SetGameItemNo(1, now_equip_item);
	bool dead = false;
	if( pUser.GetHp(usecmd_item_info.who, GETUSER_PARAM.GETUSER_PARAM_NOW) <=0 )
		dead = true;

	// Clears the stored curse item value before any curse sound is set up.
	dq_sound.SetCurseMeValue( 1, 0 ) ;

	int item_type = itemdata.GetItemType(item_no);

	bool model_display = false ;
	int se_no = 0 ;

	// 装備メッセージ
	if( kind==0 ) {
		// 装備できないアイテム
		mesInfo.SetMesNo(1234, false);
	} else if( (kind&(1<<usecmd_item_info.who))==0 ) {
		// 装備できないアイテムなのに、装備させようとした
		mesInfo.SetMesNo(1232, false);
	} else {
		model_display = true ;
	
		if( usecmd_item_info.who!=0 )
		{
			// 主人公以外の場合
			if(user_param.NowCurseEquip(usecmd_item_info.who, (EQUIP_ITEM)user_param.equip_type_convert2(item_no)/*power*/,0/*該当部位番目*/)!=0)
			{
				dq_sound.SetCurseMeValue( 0, 1235 ) ;
				dq_sound.SetCurseMeValue( 1, now_equip_item ) ;
				dq_sound.CurseMePlay( pScene ) ;
				return 1 ;
			}
		}

		// 通常の装備
		int this_mes = 1230 ;
		if( dead==true ) this_mes = 1231 ; // 装備させる。
		// A cursed item (bit 1) picks the curse message for this character, starts the curse sound
		// and stores message and item for later; the text is shown when the sound ends, not here.
		if( itemdata.IsCheckItemBit(item_no,1)!=0 ) {
			// 呪われしアイテムだったら
			this_mes = menu_mes.GetCurseMesNo( usecmd_item_info.who ) ;
			dq_sound.CurseMePlay( pScene ) ;
			dq_sound.SetCurseMeValue( 0, this_mes ) ;
			dq_sound.SetCurseMeValue( 1, item_no ) ;
			this_mes = -1 ;	// このアイテム使用では会話しない
			_equip_curse_delay_flag = true ;
		}
		mesInfo.SetMesNo(this_mes, false);

		// The equip happens for every equippable item, cursed or not.
		pUser.EquipItem(usecmd_item_info.who, usecmd_item_info.list_no);

		// Sound 9 is played below only when no curse sound is running; the item type switch
		// changes nothing.
		se_no = 9/*そうびした*/ ;
		switch (item_type)
        {
		case 1 : 
		case 3 :
			break;
			case 2:
				break;
			default:
				break;
			}
			}

	
	_equip_progress = FIELD_EQUIP_PROGRESS_ID.FIELD_EQUIP_PROG_EQUIPLOADWAIT ;

	init_equip_model_rotation( pPman ) ;
	_equipchara_on = false ;

	// 装備モデルを見ている時は盾を外す処理を挟む。
	bool SheildOnOff = false ;
	// The model is shown only for item types 1 and 3, which also reserves the shield buffer;
	// otherwise the delay flag is cleared so the load is never deferred.
	if( IsEquipChangeModelDisplay( model_display, item_type, true ) ) {
		_equipchara_on = true ;
		SheildOnOff = NotNeedSheildAera( NOT_SHIELD_MODE.NSM_ALLOC, usecmd_item_info.who ) ;
		_equip_curse_shield_on = SheildOnOff ;
	}
	else
		_equip_curse_delay_flag = false ;

	// The load starts now unless it is deferred until the curse sound ends.
	if( _equip_curse_delay_flag==false ) {
		dq_mainchara.GetEquipListMan().LoadCheck( pScene, usecmd_item_info.who,
				(mgCStack)dq_menu.GetCmdEnvInfo().getStack(), true, SheildOnOff ) ;
	}

	// While the curse sound plays, the message and sound are skipped here; the ALWAYS step draws
	// the message after the sound.
	if( dq_sound.CurseSePlaying() ) {
		// 呪い発動中
	}
	else {
		mesInfo.UpdateMess(zmes, false);
		pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM, true, -1);
	menuutil.MenuSePlay(se_no);
	}

	// The holder's list and the selected item's details are redrawn to show the new equip mark.
	fieldcmd_util.UpdateDrawPersonItem(usecmd_item_info.who_exe, 0);
    fieldcmd_util.UpdateDrawFieldNowSelectItemMessDataSyojiList(usecmd_item_info.who_exe, now_selected_itemsel_position());

    return 1;
}
/// <summary>
/// Advances the equip each frame: the model load is stepped, a running curse sound holds everything
/// else back, and after it the stored message is shown and any deferred load started. Then the
/// message is paged and, in MESWAIT, its end restores the screen and returns to item selection; in
/// EQUIPLOADWAIT a false LoadEndCheck moves on to MESWAIT.
/// </summary>
public static int _KEY_FIELD_CMD_EQUIP_ALWAYS(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	dqCScene pScene = dq_menu.GetCmdEnvInfo().GetScene() ;
	CMessage zmes = pPman.GetAssignMessCls( eMPTS_UNIQUE_ID.MUID_FRM_TALKMES ) ;

	// バトルモデルロードを進める
	dq_mainchara.GetEquipListMan().LoadStep(pScene);

	// 装備させたメッセージを進める
	if( dq_sound.CurseSePlaying() ) {
		if( dq_sound.CurseSePlayNow( pScene )==false ) {
			dq_sound.CurseMeEnd( pScene ) ;

			if( _equip_curse_delay_flag ) {
				_equip_curse_delay_flag = false ;
				dq_mainchara.GetEquipListMan().LoadCheck( pScene,
						normal_cmd.usecmd_item_info.who,
						(mgCStack)dq_menu.GetCmdEnvInfo().getStack(), true, _equip_curse_shield_on ) ;
			}

			int mesNo1 = dq_sound.GetCurseMeValue(0);

			CFIELD_CMN_TALKMES_INFO mesInfo = new CFIELD_CMN_TALKMES_INFO();
			mesInfo.SetGameItemNo(0, dq_sound.GetCurseMeValue(1));
			mesInfo.SetGameItemNo(1, dq_sound.GetCurseMeValue(1));
			mesInfo.SetMesNo(mesNo1, false);
			// The page-send flag is set only when the acting character is 0.
			if (normal_cmd.usecmd_item_info.who == 0) mesInfo.SetOkuriFlag(true);
			mesInfo.UpdateMess(zmes, false);
			pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM, true, -1);
		}
		return 1 ;
	}

	int back = 0 ;
	menu_mes.MES_CHKSTATE mes_state = menu_mes.CheckMessageState( zmes, false, 2/*HUKU */ );
	if( mes_state==menu_mes.MES_CHKSTATE.GOPAGE ) {
		menu_mes.MessageOkuriSwitch( zmes, false ) ;
	}
	if( mes_state==menu_mes.MES_CHKSTATE.END ) {
		back = 1 ;
	}
	switch( _equip_progress ) {
	case FIELD_EQUIP_PROGRESS_ID.FIELD_EQUIP_PROG_MESWAIT :

		ctrl_equip_model_rotation() ;

		if( back!=0 ) {
			// おしまい。
			finish_equip_model_rotation( pScene ) ;

			pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_EQUIPCHARACTER, false, -1);
			pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_EQUIPCAMERA, false, -1);
			fieldcmd_util.UpdateDrawPersonSts() ;
			pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, true, -1);
			pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM, false, -1);
			dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemsel", false);
			pPman.MoveDirect( eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID );
		}
		break ;
	case FIELD_EQUIP_PROGRESS_ID.FIELD_EQUIP_PROG_EQUIPLOADWAIT :

		if( dq_mainchara.GetEquipListMan().LoadEndCheck()==false ) {
			// 装備モデルで見せるやつを表示する
			on_equip_model() ;
			_equip_progress = FIELD_EQUIP_PROGRESS_ID.FIELD_EQUIP_PROG_MESWAIT ;
		}
		break ;
	}

	return 1 ;
}

/// <summary>
/// Removes the selected equipped item and starts the message and model load. A cursed item plays
/// the curse sound with message 1235 and stays equipped; otherwise message 1237 (1238 when dead) is
/// drawn at once and the piece removed. The load starts in both cases, and progress starts at
/// LOADWAIT.
/// </summary>
public static int _KEY_FIELD_CMD_REMOVE_KEYINIT(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	dqCScene pScene = dq_menu.GetCmdEnvInfo().GetScene() ;

	int item_no = get_now_selected_itemsel_itemno() ;
	int item_pos = now_selected_itemsel_position() ;

	// 対象者と、交換付け換え装備アイテムの準備
	CUserData pUser = dq_main.SaveData.UserData ;
	CMessage zmes = pPman.GetAssignMessCls( eMPTS_UNIQUE_ID.MUID_FRM_TALKMES ) ;
	CFIELD_CMN_TALKMES_INFO mesInfo = new CFIELD_CMN_TALKMES_INFO();
	mesInfo.SetCharaNameScene(2, normal_cmd.usecmd_item_info.who);
	mesInfo.SetGameItemNo(0, item_no);
	int now_equip_item = pUser.GetNowEquipNo(normal_cmd.usecmd_item_info.who, user_param.equip_type_convert2(item_no));
	mesInfo.SetGameItemNo(1, now_equip_item);

	fieldcmd_util.UpdateDrawItemCommandFrame( false ) ;
	pPman.SetVisibilityEx( eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, false, -1 ) ;



	int item_type = itemdata.GetItemType(item_no);
	bool model_display = false ;
	bool dead = false;
	if( pUser.GetHp(normal_cmd.usecmd_item_info.who, GETUSER_PARAM.GETUSER_PARAM_NOW) <=0 )
		dead = true;

	if( dq_menu_sub.IsCheckItemCurse( dq_menu_sub.CHK_CURSE.PLAYER, normal_cmd.usecmd_item_info.who, item_no ) ) {
		dq_sound.CurseMePlay( pScene ) ;
		dq_sound.SetCurseMeValue( 0, 1235 ) ;
		dq_sound.SetCurseMeValue( 1, now_equip_item ) ;
	} else {
		// 外すアイテムをハズす記録をする

		model_display = true ;
		if( dead==true ) {
			mesInfo.SetMesNo(1238, false);
		} else {
			mesInfo.SetMesNo(1237, false);
		}
		mesInfo.UpdateMess(zmes, false);

		pUser.RemoveEquip( normal_cmd.usecmd_item_info.who, item_pos, 1 );
	}


	init_equip_model_rotation( pPman ) ;
	_equipchara_on = false ;
	
	// 装備モデルを見ている時は盾を外す処理を挟む。
	bool SheildOnOff = false ;
	// As with equipping, only item types 1 and 3 show the model and reserve the shield buffer.
	if( IsEquipChangeModelDisplay( model_display, item_type, false ) ) {
		_equipchara_on = true ;
		SheildOnOff = NotNeedSheildAera( NOT_SHIELD_MODE.NSM_ALLOC, normal_cmd.usecmd_item_info.who ) ;
	}

	// バトルモデルファイルをロード開始する
	dq_mainchara.GetEquipListMan().LoadCheck( pScene, normal_cmd.usecmd_item_info.who,
			(mgCStack)dq_menu.GetCmdEnvInfo().getStack(), true, SheildOnOff ) ;

	if( dq_sound.CurseSePlaying() ) {
		// 呪い発動中
	}
	else {
		pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM, true, -1);
	}

	_remove_progress = FIELD_REMOVE_PROGRESS_ID.FIELD_REMOVE_PROG_LOADWAIT ;

    return 1;
}
/// <summary>
/// Same frame loop as EQUIP_ALWAYS for a removal; after a curse only the second item slot is
/// filled, and the ending redraws the holder's list and item details before returning to item
/// selection.
/// </summary>
public static int _KEY_FIELD_CMD_REMOVE_ALWAYS(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	dqCScene pScene = dq_menu.GetCmdEnvInfo().GetScene() ;
	CMessage zmes = pPman.GetAssignMessCls( eMPTS_UNIQUE_ID.MUID_FRM_TALKMES ) ;

	// バトルモデルロードを進める
	dq_mainchara.GetEquipListMan().LoadStep(pScene);

	// 装備させたメッセージを進める
	if( dq_sound.CurseSePlaying() ) {
		if( dq_sound.CurseSePlayNow( pScene )==false ) {
			dq_sound.CurseMeEnd( pScene ) ;

			int mesNo1 = dq_sound.GetCurseMeValue(0);

			CFIELD_CMN_TALKMES_INFO mesInfo = new CFIELD_CMN_TALKMES_INFO();
			mesInfo.SetGameItemNo(1, dq_sound.GetCurseMeValue(1));
			mesInfo.SetMesNo(mesNo1, false);
			mesInfo.UpdateMess(zmes, false);
			pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM, true, -1);
		}
		return 1 ;
	}

	int back = 0 ;
	menu_mes.MES_CHKSTATE mes_state = menu_mes.CheckMessageState( zmes, false, 2/*HUKU */ );
	if( mes_state==menu_mes.MES_CHKSTATE.GOPAGE ) {
		menu_mes.MessageOkuriSwitch( zmes, false ) ;
	}
	if( mes_state==menu_mes.MES_CHKSTATE.END ) {
		back = 1 ;
	}

	switch( _remove_progress ) {
	case FIELD_REMOVE_PROGRESS_ID.FIELD_REMOVE_PROG_MESWAIT :

		ctrl_equip_model_rotation() ;

		if( back!=0 ) {
			// おしまい。
			finish_equip_model_rotation( pScene ) ;

			pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_EQUIPCHARACTER, false, -1);
			pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_EQUIPCAMERA, false, -1);

			fieldcmd_util.UpdateDrawPersonItem(normal_cmd.usecmd_item_info.who_exe, 0);
            fieldcmd_util.UpdateDrawFieldNowSelectItemMessDataSyojiList(normal_cmd.usecmd_item_info.who_exe, now_selected_itemsel_position());
			fieldcmd_util.UpdateDrawPersonSts() ;
			pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, true, -1);
			pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM, false, -1);
			dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemsel", false);
		}
		break ;
	case FIELD_REMOVE_PROGRESS_ID.FIELD_REMOVE_PROG_LOADWAIT :

		if( dq_mainchara.GetEquipListMan().LoadEndCheck()==false ) {
			// 装備モデルで見せるやつを表示する
			on_equip_model() ;
			_remove_progress = FIELD_REMOVE_PROGRESS_ID.FIELD_REMOVE_PROG_MESWAIT ;
		}
		break ;
	}

	return 1 ;
}

/// <summary>
/// Only for the LANG_EUROPE language code is body string 0 replaced with a system word for the
/// item; callers call it after filling the item word.
/// </summary>
public static void GermanItemWordTranslation(CFIELD_CMN_TALKMES_INFO mesInfo, int mse_id, int item_no) {
    if (lang_func.GetLanguageCode() == eDQ_LANG_CODE.LANG_EUROPE)
    {
        string IType;
        lang_func.GetSystemWordItem(out IType, item_no, 1, 1, 3);
        mesInfo.SetStrBody(0, IType);
    }
    return;
}

// キャラ別のアイテムリスト座標。座標変換マクロ
private static void DEF_MACRO_CHRITEM_GLOBALPOSXY(out float _px, out float _py, int _x, int _y)
{
    _px = (36 + (48 * (_x)));
    _py = (26 + (48 * (_y)));
}

/// <summary>
/// Captures the discard target and asks the first yes/no question (message 1010) with the item
/// word, default answer at position 1.
/// </summary>
public static int _KEY_FIELD_CMD_TRUSH_KEYINIT(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    trush_chara_id = normal_cmd.now_selected_charaid_itemmode();
    trush_item_pos = (short)now_selected_itemsel_position();
    trush_item_no = (short)dq_main.SaveData.UserData.PartyItemData.GetItemListNo(trush_chara_id, trush_item_pos);

    trush_progress = FIELD_TRUSH_PROGRESS_ID.TRUSH_PROG_YESNO_1;
    CFIELD_CMN_TALKMES_INFO mesInfo = new CFIELD_CMN_TALKMES_INFO();
    string item_word;
    lang_func.MakeItemWordString_SGL(out item_word, trush_item_no, trush_chara_id);
    mesInfo.SetStrPtr(0, item_word);
    GermanItemWordTranslation(mesInfo, 1010, (int)trush_item_no);
    mesInfo.SetMesNo(1010, false);
    normal_cmd.SetYesNoInitPosition(1, mesInfo, null);
    normal_cmd._KEY_FIELD_CMD_YESNO_KEYINIT(callarg, pPman, false, 100099);

    return 1;
}
/// <summary>
/// Discard state machine. The first yes checks for a cursed equipped item held by a character, then
/// asks a second question (1013) for items with bit 4, else discards. Curse and discard are applied
/// after the switch via flags, so a break inside a case still reaches them. A discard unequips if
/// needed, deletes, redraws and shows message 1011, then waits for the model load before advancing
/// the talk.
/// </summary>
public static int _KEY_FIELD_CMD_TRUSH_ALWAYS(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    dqCScene pScene = dq_menu.GetCmdEnvInfo().GetScene();
    CPartyItemData pItem = dq_main.SaveData.UserData.PartyItemData;
    USECMD_ITEM_INFO pInfo = normal_cmd.usecmd_item_info;
    bool curse_me_flag = false;
    bool real_trush_flag = false;

    switch (trush_progress)
    {
        case FIELD_TRUSH_PROGRESS_ID.TRUSH_PROG_YESNO_1:  // 1回目のＹｅｓＮｏ問答
            int yesno_ret = normal_cmd._KEY_FIELD_CMD_YESNO_ALWAYS(callarg, pPman);
            if (yesno_ret == 1)
            {

                normal_cmd.SetOnOffYesNoFrame(false);
                pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, false, -1);
                int answer = normal_cmd.GetYesNoAnswer();
                if (answer == 0)
                {
                    // Yesを選んだので、「捨てます」を確定

                    // 呪われアイテムを装備しているのかをチェック

                    if (dq_menu_sub.check_curse_equip(trush_chara_id, trush_item_pos) && pInfo.who_exe != 4)
                    {
                        curse_me_flag = true;
                        break;
                    }


                    // Items with bit 4 need a second confirmation before they are thrown away.
                    if (itemdata.IsCheckItemBit(trush_item_no, 4) != 0)
                    {
                        CFIELD_CMN_TALKMES_INFO mesInfo2 = new CFIELD_CMN_TALKMES_INFO();
                        mesInfo2.SetGameItemNo(0, trush_item_no);
                        mesInfo2.SetMesNo(1013, true);


                        normal_cmd.SetYesNoInitPosition(1, mesInfo2, null);
                        normal_cmd._KEY_FIELD_CMD_YESNO_KEYINIT(callarg, pPman, true, 100099);

                        trush_progress = FIELD_TRUSH_PROGRESS_ID.TRUSH_PROG_YESNO_URIGATAI;

                        break;
                    }

                    real_trush_flag = true;

                }
                if (answer == 1)
                {
                    // 移動キャンセル
                    pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM, false, -1);
                    dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemcmd", false);
                }
            }
            break;
        case FIELD_TRUSH_PROGRESS_ID.TRUSH_PROG_YESNO_URIGATAI:
            int yesno_ret2 = normal_cmd._KEY_FIELD_CMD_YESNO_ALWAYS(callarg, pPman);
            if (yesno_ret2 == 1)
            {
                int answer = normal_cmd.GetYesNoAnswer();
                if (answer == 0)
                {
                    if (dq_menu_sub.check_curse_equip(pInfo.who, pInfo.list_no) && pInfo.who_exe != 4)
                    {
                        curse_me_flag = true;
                        break;
                    }
                    real_trush_flag = true;
                }
                if (answer == 1)
                {
                    // 移動キャンセル
                    pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM, false, -1);
                    dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemcmd", false);
                }
            }
            break;
        // After the curse sound, message 1047 names the item and the talk returns to the folder
        // bar.
        case FIELD_TRUSH_PROGRESS_ID.TRUSH_PROG_CURSE_ME_PLAYING:
            if (dq_sound.CurseSePlayNow(pScene) == false)
            {
                dq_sound.CurseMeEnd(pScene);

                // 装備していた呪いアイテムをはずしましたか？
                CFIELD_CMN_TALKMES_INFO mesInfo = new CFIELD_CMN_TALKMES_INFO();
                mesInfo.SetMesNo(1047, true);
                mesInfo.SetGameItemNo(0, trush_item_no);
                normal_cmd.SetTalkFunc(mesInfo, "k_fld_itemsel", false, new C_KEY_FIELD_CMD_TALKMESS.TALKMES_RETKEY(normal_cmd._TALKMES_RETKEY_FLDMAIN), 1);
            }
            break;
        // LoadEndCheck is true while the model is still loading; after that the talk advances, and
        // 1000 returns to item selection.
        case FIELD_TRUSH_PROGRESS_ID.TRUSH_PROG_MESSAGE_MODEL_WAIT:
            if (dq_mainchara.GetEquipListMan().LoadEndCheck())
            {
                // 装備モデルのロード中です
            }
            else
            {
                // ロード終了してた。
                int return_val = normal_cmd._KEY_FIELD_CMD_TALKMESS_MES_NEXT(callarg, pPman, false);
                if (return_val == 1000)
                {
                    pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, true, -1);
                    dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemsel", false);
                }
            }
            break;
    }

    if (curse_me_flag)
    {
        // 呪い発動
        fieldcmd_util.UpdateDrawItemCommandFrame(false);
        dq_sound.CurseMePlay(pScene);
        trush_progress = FIELD_TRUSH_PROGRESS_ID.TRUSH_PROG_CURSE_ME_PLAYING;
    }

    if (real_trush_flag)
    {
        // 「捨てる」処理を実行

        // 装備していたら武防具をはずす記録をする
        if (pItem.CheckEquipListNo(pInfo.who_exe, pInfo.list_no) != 0)
        {
            int trush_item = pItem.GetItemListNo(pInfo.who_exe, pInfo.list_no);
            pItem.RemoveEquip(pInfo.who_exe, pInfo.list_no);
            pItem.DeleteItemOrder(pInfo.who_exe, pInfo.list_no, 1, true);
            pItem.PackItem(pInfo.who_exe);

            dq_mainchara.GetEquipListMan().LoadCheck(pScene, pInfo.who_exe, (mgCStack)dq_menu.GetCmdEnvInfo().getStack(), true, false);
        }
        else
        {
            // 普通のアイテムなら消す
            pItem.DeleteItemOrder(pInfo.who_exe, pInfo.list_no, 1, true);
        }

        normal_cmd.CheckItemPage(trush_chara_id);

        fieldcmd_util.UpdateDrawItemCommandFrame(false);
        fieldcmd_util.UpdateDrawPersonItem(trush_chara_id, normal_cmd.item_page_no);
        fieldcmd_util.UpdateDrawFieldNowSelectItemMessDataSyojiList(trush_chara_id, now_selected_itemsel_position());

        CFIELD_CMN_TALKMES_INFO mesInfo = new CFIELD_CMN_TALKMES_INFO();
        mesInfo.SetMesNo(1011, true);
        string item_word;
        lang_func.MakeItemWordString_SGL(out item_word, trush_item_no, trush_chara_id);
        mesInfo.SetStrPtr(0, item_word);
        GermanItemWordTranslation(mesInfo, 1011, trush_item_no);
        normal_cmd.set_talkmess_info(mesInfo);
        normal_cmd._KEY_FIELD_CMD_TALKMESS_KEYINIT(callarg, pPman);

        pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, false, -1);

        trush_progress = FIELD_TRUSH_PROGRESS_ID.TRUSH_PROG_MESSAGE_MODEL_WAIT;
    }

    return 1;
}

/// <summary>
/// Event animation that lifts the selected item out of its slot onto the cursor before a character
/// is chosen to receive it. Step 0 places the item icon on its slot, sends the main cursor to the
/// destination and works out the per-frame motion; 20 waits for the cursor; 10 moves the icon over
/// 14 frames; 100 finishes and hands control to the character choice.
/// </summary>
public static int _EVM_FIELD_CMD_TRANSFER_ITEMHAND_ANIME(MEVENT_DRIVEN_ARG env, bool fast)
{
    CMenuPartsGroupManager pPman = menu_base.GetMenuPartsMan();
    if (!(bool)(CppClass)pPman)
    {
        return 0;
    }

    if (fast)
    {
        _anime_prog = 0;
        _anime_fcnt = 0;
        _anime_movey_cnt = 0;
    }

    switch (_anime_prog)
    {
        case 0:
        {
            hukurocommand_onoff(false);

            PICKUP_ITEMINFO info = new PICKUP_ITEMINFO();
            dq_main.SaveData.UserData.GetPersonItemInfoPos(normal_cmd.now_selected_charaid_itemmode(),
                now_selected_itemsel_position(),
                info);
            // The item is marked in the holder's list with SetItemCtrl mode 0 and copied to
            // g_CursorItem; cancel calls SetItemCtrl with mode 1 on the same item.
            normal_cmd.SetItemCtrl(info, 0);
            int chara_id = normal_cmd.now_selected_charaid_itemmode();
            fieldcmd_util.UpdateDrawPersonItem(chara_id, normal_cmd.item_page_no);
            info.CopyTo(normal_cmd.g_CursorItem);
            pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_ITEM, true, -1);
            int cur_index = normal_cmd.g_CursorItem.list_pos % (ITEMBRD_TATENUM * ITEMBRD_YOKONUM);

            float item_ofs_x, item_ofs_y;
            pPman.GetGlobalPos(eMPTS_UNIQUE_ID.MUID_FRM_FLDITEM_BOARD, out item_ofs_x, out item_ofs_y);
            float ibrd_ofs_x, ibrd_ofs_y;

            DEF_MACRO_CHRITEM_GLOBALPOSXY(out ibrd_ofs_x, out ibrd_ofs_y, cur_index % ITEMBRD_YOKONUM, cur_index / ITEMBRD_YOKONUM);
            pPman.SetPos(eMPTS_UNIQUE_ID.MUID_CURSOR_ITEM, item_ofs_x + ibrd_ofs_x, item_ofs_y + ibrd_ofs_y);

            float dst_ofs_x = (DEF_CHRBAG_ITEMBRD_OFS_X + DEF_CURSOR_OFS_ITEM_X) + (DEF_CHRBAG_ITEMBRD_REPW * (cur_index % ITEMBRD_YOKONUM));
            float dst_ofs_y = (DEF_CHRBAG_ITEMBRD_OFS_Y + DEF_CURSOR_OFS_ITEM_Y) + (DEF_CHRBAG_ITEMBRD_REPH * (cur_index / ITEMBRD_YOKONUM));
            pPman.SetNextPos(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, (int)(dst_ofs_x + item_ofs_x), (int)(dst_ofs_y + item_ofs_y), 0.4f, 0);

            // The x step does not depend on the column: (2 + 48c) + 16 - (36 + 48c) = -18, divided
            // by 14 frames gives about -1.29 pixels per frame.
            _anime_movex = ((dst_ofs_x + item_ofs_x) + 16 - (item_ofs_x + ibrd_ofs_x));
            _anime_movex /= 14.0f;
            // Amplitude of the second half of the arc: (30 + 48r + 2) - (26 + 48r) + 24 = 30
            // pixels for any row.
            _anime_movey_d = (float)(System.Math.Abs((dst_ofs_y + 2) - ibrd_ofs_y + 24));
            _anime_prog = 20;
            break;
        }
        case 20:
        {
            if (pPman.CheckMoving(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID))
            {
                break;
            }
            _anime_prog = 10;
            _anime_fcnt = 0;
            break;
        }
        case 10:
        {
            float cur_ofs_x, cur_ofs_y;
            pPman.GetPos(eMPTS_UNIQUE_ID.MUID_CURSOR_ITEM, out cur_ofs_x, out cur_ofs_y);
            cur_ofs_x += _anime_movex;

            int cur_index = normal_cmd.g_CursorItem.list_pos % (ITEMBRD_TATENUM * ITEMBRD_YOKONUM);
            // 0.2243994752564138 is π/14, so the sine rises from 0 to 1 at frame 7 and falls over
            // the next frames. Frames up to 7 lift up to 24 pixels above the source slot; later
            // frames use the destination y with amplitude 30, and at frame 8 sin is about 0.975,
            // giving about 23 pixels above the source.
            float animeeaseio = (float)System.Math.Sin(_anime_fcnt * 0.2243994752564138);

            if (_anime_fcnt <= 7)
            {
                float item_ofs_x, item_ofs_y;
                pPman.GetGlobalPos(eMPTS_UNIQUE_ID.MUID_FRM_FLDITEM_BOARD, out item_ofs_x, out item_ofs_y);
                float ibrd_ofs_x, ibrd_ofs_y;

                DEF_MACRO_CHRITEM_GLOBALPOSXY(out ibrd_ofs_x, out ibrd_ofs_y, cur_index % ITEMBRD_YOKONUM, cur_index / ITEMBRD_YOKONUM);
                item_ofs_y += ibrd_ofs_y;

                cur_ofs_y = item_ofs_y - (24 * animeeaseio);
            }
            else
            {
                float cur_ofs_parent_x, cur_ofs_parent_y;
                pPman.GetGlobalPos(eMPTS_UNIQUE_ID.MUID_FRM_FLDITEM_BOARD, out cur_ofs_parent_x, out cur_ofs_parent_y);

                float dst_ofs_y = (DEF_CHRBAG_ITEMBRD_OFS_Y + DEF_CURSOR_OFS_ITEM_Y) + (DEF_CHRBAG_ITEMBRD_REPH * (cur_index / ITEMBRD_YOKONUM));
                cur_ofs_parent_y += dst_ofs_y;

                cur_ofs_y = cur_ofs_parent_y + 2 - (_anime_movey_d * animeeaseio);
            }

            _anime_fcnt++;

            pPman.SetPos(eMPTS_UNIQUE_ID.MUID_CURSOR_ITEM, cur_ofs_x, cur_ofs_y);
            // After 14 frames the icon is put under the main cursor at (16, 2) so it moves with
            // the cursor.
            if (14 <= _anime_fcnt)
            {
                pPman.SetPos(eMPTS_UNIQUE_ID.MUID_CURSOR_ITEM, 16f, 2f);
                pPman.ChangeParent(eMPTS_UNIQUE_ID.MUID_CURSOR_ITEM, eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, true);
                pPman.GetGlobalPosGroup(eMPTS_UNIQUE_ID.MUID_CURSOR_ITEM, out cur_ofs_x, out cur_ofs_y);

                _anime_prog = 100;
                _anime_movey_cnt = 0;
                _anime_movey_cnt = 3 * 6;
            }
            break;
        }
        // The counter starts at 3*6, the same value as the threshold, and grows by
        // DEFANIMECNT_INT(1) each frame before the check.
        case 100:
            UIDebug.Log("_anime_movey_cnt:" + _anime_movey_cnt);
            _anime_movey_cnt += menu_draw_info.DEFANIMECNT_INT(1);
            if (_anime_movey_cnt < (3 * 6))
            {
                break;
            }
            dq_menu.GetMenuDriver().Drive(ME_E.ME_UNUSED_1, false);
            dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemcmd_transfer", false);
            break;
        }
    return 0;
}

public static void UpdateDrawTransferItemToChara(int chara_id) {
    return;
}

/// <summary>
/// Receiver's character id from the party order of the chosen row; values below 0 or from 4 up
/// become 4.
/// </summary>
public static int get_itemtransfer_dstchara() {
    int group_index = dq_main.SaveData.UserData.GetPartyOrder(dq_menu.GetMenuCtrlIF().GetEnvOrder("k_fld_itemcmd_transfer").pos.y);

    if (group_index < 0 || 4 <= group_index) group_index = 4;

    return group_index;
}

public static void setvisibility_trans_src_cursor()
{
}

public static void setpos_itemtransfer_charsel(int posy, bool direct, float move_rate = 0.6f)
{
}

/// <summary>
/// Same column plus row times 4 index as for item selection, read from the destination slot key.
/// </summary>
public static int now_selected_transfer_itemsel_listposition() {
    CMenuPartsCtrlIF pCtrlIf = dq_menu.GetMenuCtrlIF();

    int chara_id = get_itemtransfer_dstchara();

    int ret = 0;
    MKEY_CTRL_ENV mkey_env = pCtrlIf.GetEnvOrder("k_field_itemcmd_transfer_possel");
    if (mkey_env == null) return 0;
    if (chara_id == 4)
    {
        ret =
            mkey_env.GetOfsX() +
            mkey_env.GetOfsY() * 4;
    }
    else
    {
        ret =
            mkey_env.GetOfsX() +
            mkey_env.GetOfsY() * 4;
    }
    return ret;
}
/// <summary>
/// The receiver choice starts on the row of k_fld_item_main.
/// </summary>
public static int _KEY_FIELD_CMD_ITEM_TRANSFER_CHARASEL_KEYINIT_RESET(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{

    callarg.p_now.pos.y = callarg.pCtrlIF.GetEnvOrder("k_fld_item_main").pos.y;
    return 0;
}
/// <summary>
/// Shows the character window and draws the receiver's list: character 4 at item_page_no, others at
/// page 0. The row limit is set to 4.
/// </summary>
public static int _KEY_FIELD_CMD_ITEM_TRANSFER_CHARASEL_KEYINIT(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{

	pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_CHRSEL_SUBWIN, true, -1) ;

    fieldcmd_util.UpdateDrawPartyFaceSubWindowAnime(true);

    fieldcmd_util.UpdateDrawPartyFaceSubWindowOnlyFlg(false);

    if (dq_menu.GetMenuCtrlIF().CheckFrmBit(4) != 0)
    {
        setpos_itemtransfer_charsel(callarg.p_now.pos.y, false, 0.28f);
    }
    else
    {
        setpos_itemtransfer_charsel(callarg.p_now.pos.y, false, 0.28f);
    }

    int chara_id = get_itemtransfer_dstchara();

    if (chara_id == 4)
    {
        fieldcmd_util.UpdateDrawPersonItem(chara_id, normal_cmd.item_page_no);
    }
    else
    {
        fieldcmd_util.UpdateDrawPersonItem(chara_id, 0);
    }
    UpdateDrawTransferItemToChara(chara_id);
    fieldcmd_util.UpdateDrawSetNowSelectItemCommentInfo(false);

    setvisibility_trans_src_cursor();

    fieldcmd_util.UpdateDrawGuidMessage(true, eGUIDEMES_MODE.GUIDEMES_M_ITEMHANDS_CHARA, 0);

    callarg.ChangeGridLimit(menu_ctrl.eMKEY_SELDIF_MODE.MKEY_SELDIF_Y, 4);
    return 1;
}
/// <summary>
/// Vertical movement wraps at both ends. In column 0 rows past the member count are skipped in the
/// move direction: with 2 members, moving down from row 1 goes 2, 3, 4 and stops at 4, and moving
/// up from 4 goes 3, 2, 1 and stops at 1.
/// </summary>
public static int _KEY_FIELD_CMD_ITEM_TRANSFER_CHARASEL_SELKEY(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    if (callarg.pCtrlIF.CheckOverFlowStatus(menu_ctrl.eMKEY_OVER_STATUS.MKEY_OVER_UP))
    {
        callarg.p_now.pos.y = (short)callarg.p_now.grid_wh.s1;
    }
    else if (callarg.pCtrlIF.CheckOverFlowStatus(menu_ctrl.eMKEY_OVER_STATUS.MKEY_OVER_DOWN))
    {
        callarg.p_now.pos.y = 0;
    }

	int diff = callarg.CheckSelectDif( menu_ctrl.eMKEY_SELDIF_MODE.MKEY_SELDIF_Y ) ;
	if( diff==0 ) return 1 ;

	if( callarg.p_now.pos.x==0 ) {
        while( user_param.CheckNowPartyExistNum()<=callarg.p_now.pos.y && callarg.p_now.pos.y < 4 ) { 
            callarg.p_now.pos.y += (short)diff;
		}
	}

    callarg.ResetSelectOver(true);

    setpos_itemtransfer_charsel(callarg.p_now.pos.y, false, 0.6f);

    int chara_id = get_itemtransfer_dstchara();

    if (chara_id == 4)
    {
        fieldcmd_util.UpdateDrawPersonItem(chara_id, normal_cmd.item_page_no);
    }
    else
    {
        fieldcmd_util.UpdateDrawPersonItem(chara_id, 0);
    }
    UpdateDrawTransferItemToChara(chara_id);
    fieldcmd_util.UpdateDrawSetNowSelectItemCommentInfo(false);

    setvisibility_trans_src_cursor();
    return 1;
}
public static int _HUKURO_TRANSFER_CHARASEL_AFTER(CMenuPartsGroupManager pPman)
{

	return 0 ;
}

public static int CURSEITEM_HUKURO_TRANSFER_AFTER(CMenuPartsGroupManager pPman)
{
	return 0 ;
}

/// <summary>
/// Confirms the receiver. Receiver 4 is handled here at once: a cursed equipped source puts the
/// item back with message 1233; otherwise message data and number come from
/// get_item_exchange_mesno, the piece is unequipped, and the item is moved or, with exchange 5,
/// only repositioned. Other receivers go on to slot selection.
/// </summary>
public static int _KEY_FIELD_CMD_ITEM_TRANSFER_CHARASEL_OK_2(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{

    fieldcmd_util.UpdateDrawGuidMessage(false, eGUIDEMES_MODE.GUIDEMES_M_ITEMHANDS_CHARA, 0);
    fieldcmd_util.UpdateDrawSetNowSelectItemCommentInfo(true);

    fieldcmd_util.UpdateDrawPartyFaceSubWindowAnime(false);

    dqCScene pScene = dq_menu.GetCmdEnvInfo().GetScene();
    USECMD_ITEM_INFO pInfo = normal_cmd.usecmd_item_info;

    // キャラ選択終了 会話を出さず、２ページ目に移動する
    int item_who = get_itemtransfer_dstchara();
    normal_cmd.watasucmd_item_info.who_exe = item_who;

    if (normal_cmd.watasucmd_item_info.who_exe == 4)
    {
        if (dq_menu_sub.check_curse_equip(pInfo.who, pInfo.list_no))
        {
            pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, false, -1);
            int curse_item_no;
            curse_item_no = normal_cmd.g_CursorItem.item_no;
            normal_cmd.SetItemCtrl(normal_cmd.g_CursorItem, 1);
            normal_cmd.SetCursorItem(null);
            // The start value is replaced at once; message 1233 is always used here.
            int curse_mes_no = 1200;
            curse_mes_no = 1233;
            CFIELD_CMN_TALKMES_INFO curseMesInfo;
            curseMesInfo = new CFIELD_CMN_TALKMES_INFO();
            curseMesInfo.SetMesNo(curse_mes_no, false);
            curseMesInfo.SetGameItemNo(0, curse_item_no);
            curseMesInfo.SetGameItemNo(1, curse_item_no);
            normal_cmd.SetCurseMesInitPosition(curseMesInfo, "k_fld_itemsel", false, new C_KEY_FIELD_CMD_TALKMESS.TALKMES_RETKEY(CURSEITEM_HUKURO_TRANSFER_AFTER));
            callarg.pCtrlIF.SetActiveKey("k_fld_curse_mes", true);

            return 1;
        }


        CPartyItemData pItem = dq_main.SaveData.UserData.PartyItemData;
        int item_no = normal_cmd.g_CursorItem.item_no;
        int mes_no;
        CFIELD_CMN_TALKMES_INFO mesInfo;
        mesInfo = new CFIELD_CMN_TALKMES_INFO();
        mesInfo.SetCharaNameScene(0, pInfo.who_exe);
        mesInfo.SetGameItemNo(3, item_no);
        mesInfo.SetCharaNameScene(1, 4);
        int dst_chara_id = user_param.GetPartyLiveTop();
        mesInfo.SetCharaNameScene(2, dst_chara_id);
        string item_word;
        lang_func.MakeItemWordString_SGL(out item_word, item_no, 4);
        mesInfo.SetStrBody(0, item_word);

        int exchange = 0;
        mes_no = get_item_exchange_mesno(pInfo.who_exe, normal_cmd.g_CursorItem, 4, 0, ref exchange);
        GermanItemWordTranslation(mesInfo, mes_no, item_no);

        if (pItem.CheckEquipListNo(pInfo.who_exe, pInfo.list_no) != 0)
        {
            pItem.RemoveEquip(pInfo.who_exe, pInfo.list_no);
        }

        // Exchange 5 only occurs when the source holder is also 4, so the item is swapped with
        // slot 0; otherwise it is deleted from the holder, the list packed and one item added to
        // the hukuro.
        if (exchange == 5)
        {
            // 位置交換しかできない場合
            pItem.ExchangeItem(4, normal_cmd.g_CursorItem.list_pos, 4, 0);
        }
        else
        {
            pItem.DeleteItemOrder(pInfo.who_exe, pInfo.list_no, 1, true);
            pItem.PackItem(pInfo.who_exe);
            pItem.GetItemHukuro((short)item_no, 1);
        }

        mesInfo.SetMesNo(mes_no, false);
        normal_cmd.SetCursorItem(null);

        dq_mainchara.GetEquipListMan().LoadCheck(pScene, pInfo.who_exe, (mgCStack)dq_menu.GetCmdEnvInfo().getStack(), true, false);
        normal_cmd.SetTalkFunc(mesInfo, "k_fld_itemsel", false, new C_KEY_FIELD_CMD_TALKMESS.TALKMES_RETKEY(_HUKURO_TRANSFER_CHARASEL_AFTER), 1);
        return 1;
    }

    callarg.pCtrlIF.SetActiveKey("k_field_itemcmd_transfer_possel", false);
    return 1;

}
/// <summary>
/// Cancel returns the lifted item to its list with SetItemCtrl mode 1, clears the cursor item,
/// redraws and goes back to the command list.
/// </summary>
public static int _KEY_FIELD_CMD_ITEM_TRANSFER_CHARASEL_CANCEL_2(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    fieldcmd_util.ActiveSpellTargetBlueMarker(-1);
    pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_CHRSEL_SUBWIN, false, -1);


	fieldcmd_util.UpdateDrawPartyFaceSubWindowAnime( false );

    normal_cmd.SetItemCtrl(normal_cmd.g_CursorItem, 1);
    normal_cmd.SetCursorItem(null);

    fieldcmd_util.UpdateDrawGuidMessage(false, eGUIDEMES_MODE.GUIDEMES_M_ITEMHANDS_CHARA, 0);

    fieldcmd_util.UpdateDrawPersonItem(normal_cmd.now_selected_charaid_itemmode(), normal_cmd.item_page_no);

    callarg.pCtrlIF.SetActiveKey("k_fld_itemcmd", false);

    return 1;
}

public static void setpos_itemtransfer_possel(MKEY_FUNC_ARG callarg, bool next, float sp = 0.6f)
{

}
/// <summary>
/// Destination position: a hukuro index for character 4 on page _transfer_item_page, else the grid
/// index.
/// </summary>
public static int now_selected_transfer_itemsel_position() {
    int chara_id = get_itemtransfer_dstchara();
    int list_pos = now_selected_transfer_itemsel_listposition();

    int ret = list_pos;

    if (chara_id == 4)
    {
        ret = convert_Hukuro_position(_transfer_item_page, list_pos);
    }
    else
    {
        ret = list_pos;
    }

    return ret;
}
/// <summary>
/// Slot selection opens on page 0 of the receiver, with the sub frame shown and the board limits
/// checked for that receiver.
/// </summary>
public static int _KEY_FIELD_CMD_ITEM_TRANSFER_POSSEL_KEYINIT(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    _transfer_item_page = 0;

    int chara_id = get_itemtransfer_dstchara();
    fieldcmd_util.UpdateDrawPersonItem(chara_id, _transfer_item_page);

    pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_ITEMBORAD_ACTIVESUBWAKU, true, -1);
    fieldcmd_util.UpdateDrawFieldItemSubWindowAnime(true);

    setpos_itemtransfer_possel(callarg, true, 0.36f);
    fieldcmd_util.check_itemboard_limmit(callarg, chara_id);
    fieldcmd_util.UpdateDrawSetNowSelectItemInfo(true);
    fieldcmd_util.UpdateDrawFieldNowSelectItemMessDataSyojiList(chara_id, now_selected_transfer_itemsel_position());

    return 1;
}
/// <summary>
/// Character 4 only redraws its current page; other receivers wrap the cursor with limits 2 and 3
/// and move the marker.
/// </summary>
public static int _KEY_FIELD_CMD_ITEM_TRANSFER_POSSEL_SELKEY(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
    int chara_id = get_itemtransfer_dstchara();
    if (chara_id == 4)
    {
        fieldcmd_util.UpdateDrawPersonItem(4, _transfer_item_page);
    }
    else
    {
        callarg.pCtrlIF.CheckOverFlowStatus(2, 3);
        setpos_itemtransfer_possel(callarg, true, 0.6f);
        int diff = callarg.CheckSelectDif();
        if (diff == 0)
        {
        }
    }
    fieldcmd_util.UpdateDrawFieldNowSelectItemMessDataSyojiList(chara_id, now_selected_transfer_itemsel_position());

    return 1;
}
/// <summary>
/// Records the receiver and slot in watasucmd_item_info before execution reads them.
/// </summary>
public static int _KEY_FIELD_CMD_ITEM_TRANSFER_POSSEL_OK_2(
    MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{

    fieldcmd_util.UpdateDrawFieldItemSubWindowAnime(false);

    int list_pos = now_selected_transfer_itemsel_position();

    normal_cmd.watasucmd_item_info.who_exe = fldcmd_item.get_itemtransfer_dstchara();
    normal_cmd.watasucmd_item_info.list_no = list_pos;

    callarg.pCtrlIF.SetActiveKey("k_field_itemcmd_transfer_exe", true);
    return 1;

}
public static int _KEY_FIELD_CMD_ITEM_TRANSFER_POSSEL_CANCEL_2(
	MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	pPman.SetVisibilityEx( eMPTS_UNIQUE_ID.MUID_FRM_ITEMBORAD_ACTIVESUBWAKU, false, -1 ) ;
	fieldcmd_util.UpdateDrawFieldItemSubWindowAnime( false ) ;

	callarg.pCtrlIF.SetActiveKey("k_fld_itemcmd_transfer", false ) ;

	return 1 ;
}


public static void SetTransferItem( int dst_chara_id, int list_pos, int item_no )
{

}

/// <summary>
/// Carries out the handover and sets the phase that EXE_ALWAYS continues from. Exchange codes 2 and
/// 6 put the item back, play the curse message and end there. Otherwise the items move according to
/// the code, character 4's list is packed if involved, the message is shown and, if the receiver
/// can equip the item (codes 3 and 4 clear that check), the phase becomes EQUIP_CONFIRM with the
/// active frame on the destination slot.
/// </summary>
public static int _KEY_FIELD_CMD_ITEM_TRANSFER_EXE_KEYINIT(
	MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	_transfer_item_phase = eTRANSFERITEM_EXEMODE.TRNSITEM_EXE_NORMAL;

	dqCScene pScene = dq_menu.GetCmdEnvInfo().GetScene();

	CUserData		pUser = dq_main.SaveData.UserData ;
	CPartyItemData pItem = dq_main.SaveData.UserData.PartyItemData;
	USECMD_ITEM_INFO p_now = normal_cmd.usecmd_item_info;
	USECMD_ITEM_INFO p_yaji = normal_cmd.watasucmd_item_info;

	PICKUP_ITEMINFO dst_pitem_info = new PICKUP_ITEMINFO();
	normal_cmd.g_CursorItem.CopyTo( dst_pitem_info ) ;

    int list_pos = now_selected_transfer_itemsel_position();
	p_yaji.who_exe    = get_itemtransfer_dstchara();
	p_yaji.list_no    = list_pos;

    int dst_item = pItem.GetItemListNo(p_yaji.who_exe, list_pos);

	int src_who      = p_now.who_exe;
	int src_itemno   = normal_cmd.g_CursorItem.item_no;
	int src_pos      = normal_cmd.g_CursorItem.list_pos;

	int dst_who      = p_yaji.who_exe;
	int dst_itemno   = dst_item;
	int dst_pos      = p_yaji.list_no;

	Watashita_Pos = (short)dst_pos;

	pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, false, -1);

	CFIELD_CMN_TALKMES_INFO mesInfo = new CFIELD_CMN_TALKMES_INFO();
	mesInfo.Init(-9999);
	CDQMes pMes = pPman.GetAssignMessCls( eMPTS_UNIQUE_ID.MUID_FRM_TALKMES ) ;
	mesInfo.SetCharaNameScene( 0, p_now.who_exe ) ;
	mesInfo.SetGameItemNo( 3, src_itemno ) ;
	mesInfo.SetCharaNameScene( 1, p_yaji.who_exe ) ;
	mesInfo.SetGameItemNo( 4, dst_itemno ) ;
	mesInfo.SetCharaNameScene( 2, user_param.GetPartyLiveTop() ) ;

	// 装備できるキャラかどうかを調べる
	int equip_check = itemdata.CheckEquipItemChara( src_itemno, p_yaji.who_exe );

	// 交換できるかどうかを調べる
	int exchange = 0;
    int mes_no = 1200;
	mes_no = get_item_exchange_mesno( src_who, normal_cmd.g_CursorItem, dst_who, dst_pos, ref exchange );

	string item_word;
	lang_func.MakeItemWordString_SGL(out item_word, src_itemno, p_now.who_exe);
	mesInfo.SetStrBody(0, item_word);
	GermanItemWordTranslation(mesInfo, mes_no, (int)src_itemno);

	if (mes_no == 1209 && lang_func.GetLanguageCode() == eDQ_LANG_CODE.LANG_EUROPE)
    {
			mesInfo.SetGameItemNo(0,src_itemno);
		UIDebug.Log("src_item_no:" + src_itemno);
    }

    // For a move, swap or same-holder change, both slots are unequipped first and the given item
    // remembered for the equip question.
    if (exchange == 0 || exchange == 1 || exchange == 3)
    {
        if (pItem.CheckEquipListNo(src_who, src_pos) != 0)
		{
            pItem.RemoveEquip(src_who, src_pos);
        }

        if (pItem.CheckEquipListNo(dst_who, dst_pos) != 0)
		{
            pItem.RemoveEquip(dst_who, dst_pos);
        }

        Watashita_item_no = (short)src_itemno;
	}

    // エラーメッセージ

    if(exchange == 2 || exchange == 6) { 
		normal_cmd.SetItemCtrl(normal_cmd.g_CursorItem, 1);
		normal_cmd.SetCursorItem(null);

		_transfer_item_phase = eTRANSFERITEM_EXEMODE.TRNSITEM_EXE_CURSE_NOTTRNS_MEPLAYING;
		mesInfo.SetMesNo(mes_no, false);
		mesInfo.SetGameItemNo(0, src_itemno);
		mesInfo.SetGameItemNo(1, dst_itemno);

		normal_cmd.SetCurseMesInitPosition(mesInfo, "", false, null);
		normal_cmd._KEY_FIELD_CMD_CURSEME_INIT(callarg, pPman);
		return 1;
    }

    // 0 appends the item to the receiver; 1 deletes both items without packing so each can be put
    // at the other's position.
    switch( exchange ) {
	case 0 :
		pItem.DeleteItemOrder( src_who, src_pos, 1, true ) ;
		pItem.GetItem( dst_who, (short)src_itemno, 1 ) ;

		break ;
	case 1 :
		pUser.RemoveEquip( src_who, src_pos, 0 );
		pItem.DeleteItemOrder( src_who, src_pos, 1, false ) ;
		pUser.RemoveEquip( dst_who, dst_pos, 0 );
		pItem.DeleteItemOrder( dst_who, dst_pos, 1, false ) ;
		pItem.GetItemOrder( dst_who, (short)src_itemno,dst_pos ) ;
		pItem.GetItemOrder( src_who, (short)dst_itemno,src_pos ) ;
		break ;
	case 3:
	case 4:
		// Same holder, other slot: the items trade places, and if the destination slot was
		// equipped the equip moves with it to dst_pos.
		if (exchange == 3) {
			pItem.DeleteItemOrder(src_who, src_pos, 1, false);
			bool eq_back = false;
			if ( pUser.CheckEquipListNo( dst_who, dst_pos )!=0 ) {
				pUser.RemoveEquip( dst_who, dst_pos,1);
				eq_back = true;
			}
			pItem.DeleteItemOrder(dst_who, dst_pos, 1, false);
			pItem.GetItemOrder(dst_who, (short)src_itemno, dst_pos);
			pItem.GetItemOrder(src_who, (short)dst_itemno, src_pos);
			// 装備状態の状態を戻す
			if (eq_back) pItem.EquipItem(src_who,dst_pos);
		}

		// 装備品の解除、解除したものを付け直しを行う
		pItem.CheckAfterEquip(src_who);
		// Same-holder changes never ask the equip question.
		equip_check = 0 ;
		break ;
    }
    int all_item_num = pItem.CountNumChara(src_who);

    if (src_who == 4 || dst_who == 4) pItem.PackItem( 4 ) ;

	// 会話を進める
	mesInfo.SetMesNo( mes_no, false ) ;
	mesInfo.SetAutoLinefeedWCommand(pMes);
	mesInfo.UpdateMess( pMes, false) ;
	pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM, true, -1);

	// バトルキャラモデルロード開始する
	if( p_now.who_exe!=4 ) {
		dq_mainchara.GetEquipListMan().LoadCheck( pScene, p_now.who_exe,
				(mgCStack)dq_menu.GetCmdEnvInfo().getStack(), true, false ) ;
	}

	if( equip_check!=0 ) {
		_transfer_item_phase = eTRANSFERITEM_EXEMODE.TRNSITEM_EXE_EQUIP_CONFIRM;

		pMes.MesOkuriSwitch( true ) ;

		int list_pos2 = now_selected_transfer_itemsel_listposition();
		pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_ITEMBORAD_ACTIVEWAKU, true, -1);
		// Active frame on the destination cell: list_pos2 5 gives (32 + 1*48, 22 + 1*48) = (80,
		// 70) from the board.
		pPman.SyncPosition((eMPTS_UNIQUE_ID)(eMPTS_UNIQUE_ID.MUID_FRM_FLDITEM_BOARD), eMPTS_UNIQUE_ID.MUID_FRM_ITEMBORAD_ACTIVEWAKU, fldcmd_item.DEF_CHRBAG_ITEMBRD_OFS_X + ((list_pos2)%fldcmd_item.ITEMBRD_YOKONUM) * fldcmd_item.DEF_CHRBAG_ITEMBRD_REPW, fldcmd_item.DEF_CHRBAG_ITEMBRD_OFS_Y + ((list_pos2)/fldcmd_item.ITEMBRD_YOKONUM) * fldcmd_item.DEF_CHRBAG_ITEMBRD_REPH);
	}

	normal_cmd.SetCursorItem(null);
	SetTransferItem( dst_who, dst_pos, dst_itemno );
	_transfer_item_anime = 1;

    fieldcmd_util.UpdateDrawPersonItem(p_yaji.who_exe, 0);

	return 1;
}
/// <summary>
/// Runs each frame: nothing while the model loads, then the move icon is faded once it stops, then
/// the phase logic runs. NORMAL tidies both lists when the message ends; EQUIP_CONFIRM asks
/// question 1240; the yes answer equips the given item unless a cursed piece blocks that slot; the
/// curse phases wait for the curse message; END restores the screen and returns to item selection.
/// </summary>
public static int _KEY_FIELD_CMD_ITEM_TRANSFER_EXE_ALWAYS(
	MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman
)
{
	if( dq_mainchara.GetEquipListMan().LoadEndCheck() ) {
		return 1 ;
	}

	switch( _transfer_item_anime ) {
	case 1 :
		if( pPman.CheckMoving( eMPTS_UNIQUE_ID.MUID_FLD_ITEM_MOVEICON ) ) {
			return 1 ;
		}
		// Alpha goes to 0 at a rate of 1/7; step 2 then waits until the palette change is over.
		pPman.SetNextAlpha( eMPTS_UNIQUE_ID.MUID_FLD_ITEM_MOVEICON, 0, 1/7F, -1 ) ;
		_transfer_item_anime++ ;
		break ;
	case 2 :
		if( pPman.IsPalletChange( eMPTS_UNIQUE_ID.MUID_FLD_ITEM_MOVEICON ) ) {
			break ;
		}
		_transfer_item_anime = 0;
		break ;
	}

	dqCScene pScene = dq_menu.GetCmdEnvInfo().GetScene() ;

	CUserData pUser = dq_main.SaveData.UserData ;
	CPartyItemData pItem = dq_main.SaveData.UserData.PartyItemData;
	USECMD_ITEM_INFO p_now = normal_cmd.usecmd_item_info;
	USECMD_ITEM_INFO p_yaji = normal_cmd.watasucmd_item_info;
	CMessage pMes = pPman.GetAssignMessCls( eMPTS_UNIQUE_ID.MUID_FRM_TALKMES ) ;

	switch( _transfer_item_phase ) {
	case eTRANSFERITEM_EXEMODE.TRNSITEM_EXE_NORMAL:

		// 会話が終了してから装備を整理する
		if( dq_menu.CheckFieldAnaState( 0, 2 )==menu_mes.MES_CHKSTATE.END ) {
			pItem.CheckAfterEquip( p_now.who_exe ) ;
			pItem.CheckAfterEquip( p_yaji.who_exe ) ;
			pItem.PackItem( p_now.who_exe ) ;
			pItem.PackItem( p_yaji.who_exe ) ;
			if( p_yaji.who_exe!=4 ) {
				dq_mainchara.GetEquipListMan().LoadCheck( pScene, p_yaji.who_exe,
						(mgCStack)dq_menu.GetCmdEnvInfo().getStack(), true, false ) ;
			}
			_transfer_item_phase = eTRANSFERITEM_EXEMODE.TRNSITEM_EXE_END;
		}
		break;

	case eTRANSFERITEM_EXEMODE.TRNSITEM_EXE_END:
		fieldcmd_util.ActiveSpellTargetBlueMarker(-1);
		pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_CHRSEL_SUBWIN, false, -1);

		fieldcmd_util.UpdateDrawPartyFaceSubWindowAnime(false);

		pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_ITEMBORAD_ACTIVESUBWAKU, false, -1);
		fieldcmd_util.UpdateDrawFieldItemSubWindowAnime(false);

		SetTransferItem( -1, -1, -1 );

		pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_ITEM_MOVEICON, false, -1);

		pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM, false, -1);
		pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, true, -1);

		fieldcmd_util.UpdateDrawPersonSts();

		normal_cmd.CheckItemPage(normal_cmd.now_selected_charaid_itemmode());
		fieldcmd_util.UpdateDrawPersonItem(p_now.who_exe, 0);

		callarg.pCtrlIF.SetActiveKey("k_fld_itemsel", false);
		break ;

	case eTRANSFERITEM_EXEMODE.TRNSITEM_EXE_EQUIP_CONFIRM:
		if( dq_menu.CheckFieldAnaState( 0, 0xFFFF )==menu_mes.MES_CHKSTATE.END ) {
			CFIELD_CMN_TALKMES_INFO mesInfo = new CFIELD_CMN_TALKMES_INFO();
			mesInfo.SetMesNo(1240, true);
			normal_cmd.SetYesNoInitPosition(1, mesInfo, null);
			normal_cmd._KEY_FIELD_CMD_YESNO_KEYINIT(callarg, pPman, false, 100099);

			_transfer_item_phase = eTRANSFERITEM_EXEMODE.TRNSITEM_EXE_EQUIP_CONFIRM_YESNO;
		}
		break ;
	case eTRANSFERITEM_EXEMODE.TRNSITEM_EXE_EQUIP_CONFIRM_YESNO:
        int yesno_ret = normal_cmd._KEY_FIELD_CMD_YESNO_ALWAYS(callarg, pPman);
        if (yesno_ret == 1)
        {
            pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLD_CMN_WINDOW, false, -1);
            pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, false, -1);
            int answer = normal_cmd.GetYesNoAnswer();
            if (answer == 0)
            {
                // 呪われた装備中で外せない場合は「はずすことができません」

                int limmit = user_param.NowCurseEquipAll(p_yaji.who_exe);
                if (limmit != 0)
                {
                    if (itemdata.CheckEquipItemChara(Watashita_item_no, p_yaji.who_exe) != 0)
                    {
                        int type = user_param.equip_type_convert2(Watashita_item_no);
                        if (user_param.NowCurseEquip(p_yaji.who_exe, (EQUIP_ITEM)type, 0) != 0)
                        {
                            CFIELD_CMN_TALKMES_INFO curseMesInfo = new CFIELD_CMN_TALKMES_INFO();
                            curseMesInfo.SetGameItemNo(0, pUser.GetNowEquipNo(p_yaji.who_exe, type));
                            curseMesInfo.SetMesNo(1233, true);

                            normal_cmd.SetCurseMesInitPosition(curseMesInfo, null, false, null);
                            normal_cmd._KEY_FIELD_CMD_CURSEME_INIT(callarg, pPman);
                            _transfer_item_phase = eTRANSFERITEM_EXEMODE.TRNSITEM_EXE_EQUIPCURSE_MEPLAYING;
                            break;
                        }
                    }
                }

                // 装備不許可じゃなく、限界を超えて装備されている可能性があった
                g_PickUpListNum = pUser.GetNowEquipEnableList( p_yaji.who_exe, user_param.equip_type_convert2(Watashita_item_no), ref g_PickUpList, 12 );
                for( int i=0; i<g_PickUpListNum; i++ ) {
					if( Watashita_item_no == g_PickUpList[i].item_no ) {
						pUser.EquipItem( p_yaji.who_exe, g_PickUpList[i].list_pos ) ;
						break ;
					}
                }

                // 元の人と渡した先の人の装備状態を再チェック
                pItem.CheckAfterEquip(p_now.who_exe);
				pItem.CheckAfterEquip( p_yaji.who_exe ) ;
				pItem.PackItem( p_now.who_exe ) ;
				pItem.PackItem( p_yaji.who_exe ) ;
                fieldcmd_util.UpdateDrawPersonItem(p_yaji.who_exe, 0);
				dq_mainchara.GetEquipListMan().LoadCheck( pScene, p_yaji.who_exe,
						(mgCStack)dq_menu.GetCmdEnvInfo().getStack(), true, false ) ;
				bool model_update = true ;

				CFIELD_CMN_TALKMES_INFO mesInfo = new CFIELD_CMN_TALKMES_INFO();
				mesInfo.SetCharaNameScene(2, p_yaji.who_exe);
				mesInfo.SetGameItemNo(0, Watashita_item_no);
				int mesNo = 1230;
				if (pUser.GetHp(p_yaji.who_exe, GETUSER_PARAM.GETUSER_PARAM_NOW) < 1) mesNo = 1231;

				// A cursed item switches to the curse message and phase; otherwise sound 9 plays
				// and the equip message is shown before CHECK_FIELD pages it out.
				if (itemdata.IsCheckItemBit(Watashita_item_no, 1) != 0)
                {
                    mesNo = menu_mes.GetCurseMesNo(p_yaji.who_exe);
                    mesInfo.SetMesNo(mesNo, true);
                    normal_cmd.SetCurseMesInitPosition(mesInfo, null, false, null);
                    normal_cmd._KEY_FIELD_CMD_CURSEME_INIT(callarg, pPman);

                    dq_sound.SetCurseMeValue(1, menu_mes.GetCurseMesNo(p_yaji.who_exe));

                    _transfer_item_phase = eTRANSFERITEM_EXEMODE.TRNSITEM_EXE_EQUIPCURSE_MEPLAYING;
                    break;
                }
                if (model_update)
                {
                    menuutil.MenuSePlay(9);
                }
                mesInfo.SetMesNo(mesNo, true);
                mesInfo.UpdateMess(pPman.GetAssignMessCls(eMPTS_UNIQUE_ID.MUID_FRM_TALKMES), false);

                _transfer_item_phase = eTRANSFERITEM_EXEMODE.TRNSITEM_EXE_CHECK_FIELD;
            }
			else if( answer==1 ) {
				// 画面に戻ります。
				pItem.CheckAfterEquip( p_now.who_exe ) ;
				pItem.CheckAfterEquip( p_yaji.who_exe ) ;
				pItem.PackItem( p_now.who_exe ) ;
				pItem.PackItem( p_yaji.who_exe ) ;
				dq_mainchara.GetEquipListMan().LoadCheck( pScene, p_yaji.who_exe,
						(mgCStack)dq_menu.GetCmdEnvInfo().getStack(), true, false ) ;
				_transfer_item_phase = eTRANSFERITEM_EXEMODE.TRNSITEM_EXE_END;
			}
		}
		break ;
	case eTRANSFERITEM_EXEMODE.TRNSITEM_EXE_EQUIPCURSE_MEPLAYING:
	case eTRANSFERITEM_EXEMODE.TRNSITEM_EXE_CURSE_NOTTRNS_MEPLAYING:
        // 1000 from the curse wait means the message is done; the key is forced back to itself and
        // END runs next frame.
        int ret = normal_cmd._KEY_FIELD_CMD_CURSEME_WAIT(callarg, pPman);
        if (ret == 1000)
        {
            callarg.pCtrlIF.SetActiveKeyForce("k_field_itemcmd_transfer_exe");
            _transfer_item_phase = eTRANSFERITEM_EXEMODE.TRNSITEM_EXE_END;
		}
		break ;
	case eTRANSFERITEM_EXEMODE.TRNSITEM_EXE_CHECK_FIELD:
		if( dq_menu.CheckFieldAnaState( 0, 0 )==menu_mes.MES_CHKSTATE.GOPAGE ) {
			menu_mes.MessageOkuriSwitch( pMes, false ) ;
		}
 		if( dq_menu.CheckFieldAnaState( 0, 2 )==menu_mes.MES_CHKSTATE.END ) {
			_transfer_item_phase = eTRANSFERITEM_EXEMODE.TRNSITEM_EXE_END;
		}
		break ;
	}
	return 1 ;
}

/// <summary>
/// After its init the event does nothing until the field message ends, then sets the after-action
/// message and leaves through ME_AKANE.
/// </summary>
public static int _EVM_FIELD_CMD_YAMABIKO_HUE(MEVENT_DRIVEN_ARG env, bool fast) {
    if (fast)
    {
        return 0;
    }
    if (dq_menu.CheckFieldAnaState(0, 0) == menu_mes.MES_CHKSTATE.END)
    {
        normal_cmd.SetDrawCommandAfterActionMessage(normal_cmd.eCMDAFTER_ACTIONMES.ECHO_FLUTE);
        dq_menu.GetMenuDriver().Drive(ME_E.ME_AKANE, true);
        return 0;
    }

    return 0;
}

/// <summary>
/// The init passes the used item's number minus 369, so item 370 gives 1; afterwards MoriMemoLoop
/// runs each frame until it returns non-zero and item selection resumes.
/// </summary>
public static int _EVM_FIELD_CMD_MORI_MEMO(MEVENT_DRIVEN_ARG env, bool fast)
{
    if (fast)
    {
        field_use_item.InitMoriMemo((int)GetItemCmdActionItemNo() - 369);
        return 0;
    }

    int ret = field_use_item.MoriMemoLoop();

    if (ret != 0)
    {
        dq_menu.GetMenuDriver().Drive(ME_E.ME_UNUSED_1, false);
        dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemsel", false);
    }

    return 0;
}

public static void SetDriveWorldMapInfo(GUID_SUBI sub_map)
{
    drive_world_map_info = sub_map;
}

/// <summary>
/// Shows the world map from the item menu. The init sets the map mode and entrance and resets the
/// phase, phase 0 builds the map, and phase 1 polls it with zero key and pad values until it
/// reports an exit; then the menu is restored and the cursor put back on its item cell.
/// </summary>
public static int _EVM_FIELD_CMD_WORLD_MAP(
    MEVENT_DRIVEN_ARG env, bool fast
)
{
    DQCMDENV_INFO pEnv = dq_menu.GetCmdEnvInfo();
    dqCScene pScene = pEnv.GetScene();

    if (fast)
    {
        GUIMap.gMapMode = GUIMapMode.World;
        GUIMap.gMapEntrance = GUIMapEntrance.Item;
        _phase_WORLD_MAP = 0;
        return 0;
    }

    int key_stat = 0;
    int pad_stat = 0;

    CMenuPartsGroupManager pPman = menu_base.GetMenuPartsMan();
    switch (_phase_WORLD_MAP)
    {
        case 0:
            {
                guidmap.InitGuidMap(pScene, (mgCStack)pEnv.getStack(), pEnv.ext_cmd_texno, 0, drive_world_map_info);
                _phase_WORLD_MAP = 1;
                break;
            }
        case 1:
            if (guidmap.GuidMapKey(key_stat, pad_stat) != 0)
            {
                if (StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get() != null)
                {
                    StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().SetEndMenuEventDrivenEnd();
                }
                dq_main.GetMainDrawInfo().SetBit(DQ_MAINBIT.FC, true);
                dq_menu.MenuDefaultMotion();
                menuutil.DqSetMenuKeyCtrlEnv(0);
                dq_menu.GetMenuDriver().Drive(ME_E.ME_UNUSED_1, false);
                dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemsel", false);
                pPman.Enable();
                pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, true, -1);

                MKEY_CTRL_ENV e = dq_menu.GetMenuCtrlIF().GetEnvOrder("k_fld_itemsel");
                fieldcmd_util.setpos_itemselect_position(e.pos.x, e.pos.y, normal_cmd.now_selected_charaid_itemmode(), false, (100099), (1157), 0.6f);

            	// With ship control 2 active, the function point present and switched off, and the
            	// RYUUGA flag set, the menu leaves through ME_STAY instead of staying in item
            	// selection.
            	CFuncPoint point = pScene.SearchFuncPoint("ship_land_m07e01", 6);
                if (ship_ctrl2.IsShipCtrl_2() && (CppClass)point != (CppClass)null && point.on_flg == false)
                {
                    if(dq_main.SaveData.GetBitFlag(SaveBitType.RYUUGA))
                    {
                        dq_menu.GetMenuDriver().Drive(ME_E.ME_STAY, false); 
                    return 0;
                    }
                }
            }

                break;
        }
        return 0;
}
/// <summary>
/// Animation state of the item-lift event, kept between frames.
/// </summary>
private static int _anime_prog;
private static float _anime_fcnt;
private static float _anime_movex;
private static float _anime_movey_d;
private static int _anime_movey_cnt;
private static sbyte _phase_WORLD_MAP = 0;  // 世界地図表示の時のフェーズ
private static sbyte _phase_SKILL_SEED = 0; // 能力の種のフェーズ

/// <summary>
/// Skill seed event. The init finds the first character id 0 to 3 whose battle info has a used
/// item, takes the party member at its first target row, and sets up level-up data with 5 bonus
/// points for that member; if none is found unit_id keeps the value LVUP_INFO starts with. Phase 0
/// waits for the skill tool and opens message 1124, phase 1 waits for that window's input, and
/// phase 2 runs the point split until it returns non-zero.
/// </summary>
public static int _EVM_FIELD_CMD_SKILL_SEED(
    MEVENT_DRIVEN_ARG env, bool fast
)
{
    if (fast)
    {
        btl_playdata.InitLvUpInfo();
        LVUP_INFO lvup_info = new LVUP_INFO();
        BTL_CHARA_INFO target = null;
        for (int i = 0; i < 4; i++)
        {
            target = dq_battle.btlChrMan.GetCharaInfoPtrScene(i);
            if (((CppClass)target != (CppClass)null) && 0 < target.sts_param.use_item_no)
            {
                lvup_info.unit_id = (sbyte)dq_main.SaveData.UserData.GetPartyOrder(target.ai_params.act_target_group_list_id[0]);
                break;
            }
        }

        lvup_info.level = (sbyte)dq_main.SaveData.UserData.GetLevel(lvup_info.unit_id, 0);
        lvup_info.bonus_p = 5;
        btl_playdata.SetLvUpInfo(ref lvup_info);

        dq_menu.menuwin_man.Initialize();

        // The level-up entry is pushed and popped at once so DQCmdArg and the current message list
        // refer to the same object.
        dq_menu.DQCmdArg.p_value[0] = btl_playdata.PopLvUpInfo();

        // こうしないとMes設定なくなる。。
        CBtlMessage.MESLIST list = dq_battle.BtlMess.GetMesListNow();
        if ((CppClass)list != (CppClass)null)
        {
            list.p_lvup = (LVUP_INFO)dq_menu.DQCmdArg.p_value[0];
        }

        skill_ctrl.DQMenuPPCtrlInit(lvup_info.unit_id, lvup_info.bonus_p);
        dq_battle.BtlMess.RoundEnd(true);

        _phase_SKILL_SEED = 0;  // フェーズ初期化
        return 0;
    }

    StrategySkillDivideUp lvuptool = StateFlowBaseTemplate<StrategySkillDivideUp, StrategySkillDivideUpStatus>.Get();
    MessageWindowUtility.InputResult input;
    int key_stat = 0;
    int pad_stat = 0;
    int command_ret = 0;

    switch (_phase_SKILL_SEED)
    {
        case 0:

            if ((lvuptool != null) && StateFlowBaseTemplate<StrategySkillDivideUp, StrategySkillDivideUpStatus>.Get().IsStatusReadyToUse())
            {
                // フィールドはメッセージの表示を待ってからUIを出す
                MessageWindowUtility.Open(1124, MessageWindow.Style.MessageClick, MessageWindow.Position.Upper, false, true);

                if (StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get() != null)
                {
                    StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().SetStartMenuEventDrivenEnd();
                    StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().DownScreenBrightness();
                }
                _phase_SKILL_SEED = 1;
            }
            break;
        case 1:
            input = MessageWindowUtility.GetInputResult();
            if (input == MessageWindowUtility.InputResult.Window)
            {
                if (StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get() != null)
                {
                    StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().ToUseSkillSeedSecondHalf();
                }

                _phase_SKILL_SEED = 2;
            }
            break;
        case 2:
            // 能力振り分け
            command_ret = skill_ctrl.DQMenuPPCtrlKey(key_stat, pad_stat);
            if (command_ret != 0)
            {
                dq_menu.GetMenuDriver().Drive(ME_E.ME_UNUSED_1, false);
                dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_itemsel", false);

                menu_base.GetMenuPartsMan().SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, true, -1);

                if (StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get() != null)
                {
                    StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().SetEndMenuEventDrivenEnd();
                }
                return 0;
        }
            break;

    }

    return 0;
}
}
