using System.Collections.Generic;

/// <summary>
/// A message window of the menus: a CMessage with the menu font, a window rectangle (x, y, width,
/// height in the menu's screen dots) that it can fit to its text or to another window, a select
/// cursor over its lines, and the tag helpers of the menus (item names, party names, states).
/// Its message table is a menu message file ("@id" blocks, SetBuff).
/// </summary>
public class CDQMes : CMessage
{
	public enum _DQMES_WINTYPE
	{
		_DQMES_WINTYPE_NORMAL = 0,
		_DQMES_WINTYPE_TITLE,
	}

	CDQMenuFont		m_MenuFont;
	mgIRECT			m_WinRect = new mgIRECT();
	int				m_Select;
	Dictionary<int, mgIRECT> m_MovePos = new Dictionary<int, mgIRECT>();

	public CDQMes(IMessageControl control) : base(control)
	{
	}

	/// <summary>The height of a line, in dots.</summary>
	public int FontH { get; set; }

	/// <summary>Sets the window up with the menu font (its spacing gives the character width and line height).</summary>
	public void InitDQMes()
	{
		Init();
		m_MenuFont = new CDQMenuFont();
		Font = m_MenuFont;
		FontW = m_MenuFont.GetClearanceW();
		FontH = m_MenuFont.GetClearanceH();
		m_Select = 0;
		m_MovePos.Clear();
		DQSetWinRect(0, 0, 0, 0);
	}

	/// <summary>The message table: a message file of "@id" blocks (null forgets it).</summary>
	public void SetBuff(byte[] buff)
	{
		SetBuff((buff != null) ? MessageManager.SetBuff(buff) : null);
	}

	/// <summary>Clears the tags and the settings (the table stays).</summary>
	public void ResetMesParam()
	{
		CMsgString[] tbl = lpTextLineTbl;
		Init();
		SetBuff(tbl);
		if (m_MenuFont != null) {
			Font = m_MenuFont;
			m_MenuFont.InitFontDQ();
			FontW = m_MenuFont.GetClearanceW();
			FontH = m_MenuFont.GetClearanceH();
		}
		m_MovePos.Clear();
	}

	public void PresetMesType(_DQMES_WINTYPE type)
	{
		Preset((int)type);
	}

	/// <summary>Makes message id again even when it is the one shown.</summary>
	public void MakeMesWinForce(int id)
	{
		MakeMesWin(id);
	}

	public void MesOkuriSwitch(bool flag)
	{
		menu_mes.MessageOkuriSwitch(this, flag);
	}

	//-------------------------------------------------------------- tags

	/// <summary>Sets &lt;string{no}&gt; to the item's name (cap: its first letter a capital).</summary>
	public void SetGameItemString(int no, int item_no, int cap)
	{
		string name = string.Empty;
		if (item_no > 0) {
			itemdata.GetItemNameString(item_no, ref name, 0);
		}
		if (cap != 0) {
			message.CapSyori(ref name);
		}
		SetStr(no, name);
	}

	/// <summary>Sets &lt;string{no}&gt; to the name of the party member at order.</summary>
	public void SetCharaNameParty(int no, int order)
	{
		CUserData user_data = dq_main.SaveData.UserData;
		int unit_id = user_data.GetPartyOrder(order);
		SetStr(no, (unit_id >= 0) ? user_data.GetName(unit_id) : string.Empty);
	}

	/// <summary>Sets &lt;string{no}&gt; to the word for the member's state (empty when well; mode 0).</summary>
	public void SetPersonStatus(int no, int unit_id, int mode)
	{
		int msg_no = 0;
		if (unit_id >= 0) {
			switch (menu_mes._status_check(unit_id)) {
			case menu_mes.MES_USERSTS.DEAD:			msg_no = 60030;	break;
			case menu_mes.MES_USERSTS.CURSE:		msg_no = 60031;	break;
			case menu_mes.MES_USERSTS.DOKU:			msg_no = 60032;	break;
			case menu_mes.MES_USERSTS.DOKU_HIGH:	msg_no = 60033;	break;
			}
		}
		SetStr(no, (msg_no != 0) ? MessageManager.GetCommonMsgBody(msg_no, true) : string.Empty);
	}

	/// <summary>The HP rate (CUserData.CheckHpRate) whose color the state lines take.</summary>
	public void SetPersonStatusFontColor(float hprate)
	{
		if (m_MenuFont != null) {
			m_MenuFont.SetPersonStatusFontColor(hprate);
		}
	}

	//-------------------------------------------------------------- yes / no and the cursor

	/// <summary>Opens message id as a question: each of its lines is a choice, the cursor on the first.</summary>
	public void MakeMesYesNo(int id)
	{
		MakeMesWin(id);
		string text = GetText();
		QuestionGyou = string.IsNullOrEmpty(text) ? 0 : text.Split('\n').Length;
		SetSelectCursor(0);
	}

	public void SetSelectCursor(int select)
	{
		m_Select = select;
		SetCursorGyou(select);
	}

	/// <summary>Moves the cursor by the up and down keys within min..max; true when it moved.</summary>
	public bool AddSelectCursor(int min, int max)
	{
		int select = m_Select;
		menu_mes.dq_input_keyctrl(ref select, min, max);
		if (select == m_Select) {
			return false;
		}
		SetSelectCursor(select);
		return true;
	}

	public int GetNowSelect()
	{
		return m_Select;
	}

	//-------------------------------------------------------------- the window's rectangle

	public void DQSetWinRect(int x, int y, int w, int h)
	{
		m_WinRect.left = x;
		m_WinRect.top = y;
		m_WinRect.right = w;
		m_WinRect.bottom = h;
	}

	/// <summary>Line gyou is drawn at x, y.</summary>
	public void SetMovePos(int gyou, int x, int y)
	{
		m_MovePos[gyou] = new mgIRECT(x, y, 0, 0);
	}

	/// <summary>
	/// Fits the window to its text, in whole window cells: NORMAL the text, CURSOR the text and a
	/// cursor column, CENTER the text with the window centred in the safe area.
	/// </summary>
	public void AdjustWinRect(menu_mes.DQMES_ADJUST adjust)
	{
		int w = 0;
		int lines = 0;
		while (lines < GetText().Split('\n').Length) {
			if (w < GetGyouW(lines)) {
				w = GetGyouW(lines);
			}
			lines++;
		}
		mgIRECT size = new mgIRECT(0, 0, w + menu_mes.CMDMES_WINCELLW * 2, lines * FontH + menu_mes.CMDMES_WINCELLH * 2);
		if (adjust == menu_mes.DQMES_ADJUST.CURSOR) {
			size.right += menu_mes.CMDMES_WINCELLW;
		}
		menu_mes.AdjustWindowRect(size);
		m_WinRect.right = size.right;
		m_WinRect.bottom = size.bottom;
		if (adjust == menu_mes.DQMES_ADJUST.CENTER) {
			m_WinRect.left = (menu_mes.DISP_SAFETY_ABS_LX + menu_mes.DISP_SAFETY_ABS_RX - size.right) / 2;
			m_WinRect.top = (menu_mes.DISP_SAFETY_ABS_TY + menu_mes.DISP_SAFETY_ABS_BY - size.bottom) / 2;
		}
	}

	/// <summary>
	/// Places the window by another one (menu_mes.DQMES_ADJBIT): its left or right edge at the
	/// other's left or right edge, its top or bottom at the other's top or bottom, and its width or
	/// height the other's.
	/// </summary>
	public void AdjustWinRect(CDQMes mes, int bits)
	{
		AdjustWinRect(menu_mes.DQMES_ADJUST.NORMAL);
		if (mes == null) {
			return;
		}
		mgIRECT o = mes.m_WinRect;
		if ((bits & (int)menu_mes.DQMES_ADJBIT.MES_ADJ_SIZE_W_SAME) != 0)	m_WinRect.right = o.right;
		if ((bits & (int)menu_mes.DQMES_ADJBIT.MES_ADJ_SIZE_H_SAME) != 0)	m_WinRect.bottom = o.bottom;
		if ((bits & (int)menu_mes.DQMES_ADJBIT.MES_ADJ_L_LEFT) != 0)		m_WinRect.left = o.left;
		if ((bits & (int)menu_mes.DQMES_ADJBIT.MES_ADJ_L_RIGHT) != 0)		m_WinRect.left = o.left + o.right;
		if ((bits & (int)menu_mes.DQMES_ADJBIT.MES_ADJ_R_LEFT) != 0)		m_WinRect.left = o.left - m_WinRect.right;
		if ((bits & (int)menu_mes.DQMES_ADJBIT.MES_ADJ_R_RIGHT) != 0)		m_WinRect.left = o.left + o.right - m_WinRect.right;
		if ((bits & (int)menu_mes.DQMES_ADJBIT.MES_ADJ_TOP_DOWN) != 0)		m_WinRect.top = o.top + o.bottom;
		if ((bits & (int)menu_mes.DQMES_ADJBIT.MES_ADJ_TOP_UP) != 0)		m_WinRect.top = o.top;
		if ((bits & (int)menu_mes.DQMES_ADJBIT.MES_ADJ_BTM_DOWN) != 0)		m_WinRect.top = o.top + o.bottom - m_WinRect.bottom;
		if ((bits & (int)menu_mes.DQMES_ADJBIT.MES_ADJ_BTM_UP) != 0)		m_WinRect.top = o.top - m_WinRect.bottom;
	}

	/// <summary>True when the window reaches out of the screen's safe area.</summary>
	public bool IsClipNow()
	{
		return m_WinRect.left < menu_mes.DISP_SAFETY_ABS_LX
			|| m_WinRect.top < menu_mes.DISP_SAFETY_ABS_TY
			|| m_WinRect.left + m_WinRect.right > menu_mes.DISP_SAFETY_ABS_RX
			|| m_WinRect.top + m_WinRect.bottom > menu_mes.DISP_SAFETY_ABS_BY;
	}
}
