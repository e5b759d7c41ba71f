// Plain stand-in for the old field menu's draw helpers: each puts what it would draw into the menu's parts (visibility, places, texts, the popup window's cursor and the item board shown); nothing is drawn.
using System.Collections.Generic;

public static class fieldcmd_util
{
	/// <summary>The item board's rows shown across and down.</summary>
	public const int ITEMBOARD_W = 4;
	public const int ITEMBOARD_H = 3;

	static Dictionary<int, int> popupCursor = new Dictionary<int, int>();
	static Dictionary<int, string> popupText = new Dictionary<int, string>();
	static int personItemChara = -1;
	static int personItemPage;
	static int activeFace = -1;
	static int spellTargetMarker = -1;
	static int stsCharaPage;
	static int tacticsPage;
	static eGUIDEMES_MODE guideMode;
	static bool guideShown;

	static CMenuPartsGroupManager Parts
	{
		get { return menu_base.GetMenuPartsMan(); }
	}

	//-------------------------------------------------------------- gold and guide
	/// <summary>The gold board shows the party's gold.</summary>
	public static void UpdateDrawGold()
	{
		Parts.MakeMess(eMPTS_UNIQUE_ID.MUID_FLD_GOLD_MONEY, dq_main.SaveData.UserData.Money.ToString());
	}

	/// <summary>The guide line at the bottom (mode's text for column no) shows or hides.</summary>
	public static void UpdateDrawGuidMessage(bool flag, eGUIDEMES_MODE mode, int no)
	{
		guideShown = flag;
		guideMode = mode;
		Parts.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_GUIDEMES, flag, -1);
	}

	public static void UpdateDrawFieldFontPrimString()
	{
		Parts.UpdateFrameRelation();
	}

	public static void UpdateDrawFieldReleaseLayer(int layer)
	{
		Parts.UpdateFrameRelation();
	}

	//-------------------------------------------------------------- party faces
	public static void UpdateDrawPartyFaceActive(int chara_id)
	{
		activeFace = chara_id;
	}

	public static void UpdateDrawPartyFacePos(int mode)
	{
		for (int i = 0; i < CUserData.PARTY_NUM; i++) {
			Parts.SetPos((eMPTS_UNIQUE_ID)(1141 + i), 0, i * 48);
		}
	}

	public static void UpdateDrawPartyDispalyParts(int mode)
	{
		for (int i = 0; i < CUserData.PARTY_NUM; i++) {
			Parts.SetVisibilityEx((eMPTS_UNIQUE_ID)(1141 + i), dq_main.SaveData.UserData.GetPartyOrder(i) >= 0, -1);
		}
	}

	public static void UpdateDrawPartyOrderFace(eUPDATEDRAW_FACELISTMODE mode)
	{
		UpdateDrawPartyDispalyParts(0);
	}

	public static void UpdateDrawPartyFaceWindowAnime(bool flag)
	{
		Parts.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLDCHARA_FACE, flag, -1);
	}

	public static void UpdateDrawPartyFaceSubWindowAnime(bool flag)
	{
		Parts.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_CHRSEL_SUBWIN, flag, -1);
	}

	public static void UpdateDrawPartyFaceSubWindowOnlyFlg(bool flag)
	{
		Parts.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_CHRSEL_SUBWIN, flag, -1);
	}

	public static void UpdateDrawSetActiveCharaFukidashi_CharaID(bool flag, int chara_id)
	{
		activeFace = flag ? chara_id : -1;
	}

	/// <summary>The blue mark on a spell's target (-1: none).</summary>
	public static void ActiveSpellTargetBlueMarker(int chara_id)
	{
		spellTargetMarker = chara_id;
	}

	//-------------------------------------------------------------- items
	/// <summary>The item board shows page page of holder chara_id's items.</summary>
	public static void UpdateDrawPersonItem(int chara_id, int page)
	{
		personItemChara = chara_id;
		personItemPage = page;
		Parts.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLDITEM_BOARD, true, -1);
	}

	public static int GetPersonItemChara()
	{
		return personItemChara;
	}

	public static int GetPersonItemPage()
	{
		return personItemPage;
	}

	/// <summary>The item's comment board shows the item at place pos of holder chara_id.</summary>
	public static void UpdateDrawFieldNowSelectItemMessDataSyojiList(int chara_id, int pos)
	{
		int item_no = (chara_id >= 0) ? dq_main.SaveData.UserData.PartyItemData.GetItemListNo(chara_id, pos) : 0;
		Parts.MakeMess(eMPTS_UNIQUE_ID.MUID_FLD_ITEM_COMMENT, (item_no > 0) ? MsgUtility.GetItemDescriptionLine((short)item_no) : string.Empty);
	}

	public static void UpdateDrawSetNowSelectItemInfo(bool flag)
	{
		Parts.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_FRM_PCE_NOWSELITEM, flag, -1);
	}

	public static void UpdateDrawSetNowSelectItemCommentInfo(bool flag)
	{
		Parts.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_FRM_COMMENT_BOARD, flag, -1);
	}

	public static void UpdateDrawItemCommandFrame(bool flag)
	{
		Parts.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_ITEMBORAD_ACTIVESUBWAKU, flag, -1);
	}

	public static void UpdateDrawFieldItemWindowAnime(bool flag)
	{
		Parts.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLDITEM_MAIN, flag, -1);
	}

	public static void UpdateDrawFieldItemSubWindowAnime(bool flag)
	{
		Parts.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLDITEM_CHARA, flag, -1);
	}

	/// <summary>The item cursor goes to column x, row y of holder chara_id's board (over time seconds).</summary>
	public static void setpos_itemselect_position(int x, int y, int chara_id, bool direct, int board_id, int cursor_id, float time)
	{
		float bx, by;
		Parts.GetGlobalPos(eMPTS_UNIQUE_ID.MUID_FRM_FLDITEM_BOARD, out bx, out by);
		Parts.SetNextPos(eMPTS_UNIQUE_ID.MUID_CURSOR_BEGIN_ID, bx + x * 64, by + y * 40, direct ? 0f : time, 0);
	}

	/// <summary>Keeps the cursor within the holder's items on its board (rows past the last item are not reached).</summary>
	public static void check_itemboard_limmit(MKEY_FUNC_ARG callarg, int chara_id)
	{
		int num = dq_main.SaveData.UserData.CountNumChara(chara_id);
		int last = System.Math.Max(0, System.Math.Min(num, ITEMBOARD_W * ITEMBOARD_H) - 1);
		int pos = callarg.p_now.pos.x + callarg.p_now.pos.y * ITEMBOARD_W;
		if (pos > last) {
			callarg.p_now.pos.x = (short)(last % ITEMBOARD_W);
			callarg.p_now.pos.y = (short)(last / ITEMBOARD_W);
		}
	}

	//-------------------------------------------------------------- status and tactics
	public static void UpdateDrawPersonSts()
	{
		Parts.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_ATTR_STATUSWINDOW, true, -1);
	}

	public static void UpdateDrawStsCharaPage(int page)
	{
		stsCharaPage = page;
	}

	public static void UpdateDrawTacticsPageChange(int page)
	{
		tacticsPage = page;
	}

	//-------------------------------------------------------------- popup windows
	/// <summary>Popup window id shows a text (its command strings), a cursor of lines rows.</summary>
	public static void UpdateDrawPopupWindowSetup(int id, string text, int x, int y, int lines)
	{
		popupText[id] = text;
		popupCursor[id] = 0;
		Parts.SetVisibilityEx((eMPTS_UNIQUE_ID)id, true, -1);
	}

	public static void UpdateDrawPopupWindowMesMake(eMPTS_UNIQUE_ID id, string text)
	{
		Parts.MakeMess(id, text);
	}

	/// <summary>Popup window id shows field command string no.</summary>
	public static void UpdateDrawPopupWindowMesMake(int id, int no)
	{
		Parts.MakeMess((eMPTS_UNIQUE_ID)id, dq_menu.GetFieldCommandString(no));
	}

	/// <summary>The cursor of popup window id on row pos (shown or not).</summary>
	public static void UpdateDrawPopupWindowCursor(int id, eMPTS_UNIQUE_ID cursor, int pos, bool show)
	{
		popupCursor[id] = pos;
		Parts.SetVisibilityEx(cursor, show, -1);
	}

	public static int GetPopupWindowCursor(int id)
	{
		int pos;
		return popupCursor.TryGetValue(id, out pos) ? pos : 0;
	}
}
