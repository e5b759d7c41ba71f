/// <summary>
/// A talk message of the field menu as the item commands prepare it: its number, the names that
/// go in its item tags (&lt;item0&gt;..: a member's name by unit id, the bag's name, an item's name),
/// the texts of its string tags (&lt;string0&gt;..), and whether it opens a new window or is added
/// to the message shown. UpdateMess puts it into a message window.
/// </summary>
public class CFIELD_CMN_TALKMES_INFO
{
	public const int TAG_NUM = CMessage.TAG_NUM;

	/// <summary>The common message of the bag's name (holder 4 in an item tag).</summary>
	public const int BAG_NAME_MSG_NO = 61215;

	/// <summary>The line width of the command talk window: the safe screen less a window cell each side.</summary>
	public const int TALKMES_AUTOLINEFEED_W = (menu_mes.DISP_SAFETY_ABS_RX - menu_mes.DISP_SAFETY_ABS_LX) - menu_mes.CMDMES_WINCELLW * 2;

	int			m_MesNo;
	bool		m_AddMes;
	bool		m_OkuriSet;
	bool		m_Okuri;
	int[]		m_ItemTag = new int[TAG_NUM];
	string[]	m_StrTag = new string[TAG_NUM];

	public CFIELD_CMN_TALKMES_INFO()
	{
		Init(-1);
	}

	/// <summary>Clears the tags and the settings and takes message mes_no (below 0: none).</summary>
	public void Init(int mes_no)
	{
		m_MesNo = mes_no;
		m_AddMes = false;
		m_OkuriSet = false;
		m_Okuri = false;
		for (int i = 0; i < TAG_NUM; i++) {
			m_ItemTag[i] = -1;
			m_StrTag[i] = null;
		}
	}

	/// <summary>The message (below 0: none is shown); add puts it after the message shown instead of opening a new window.</summary>
	public void SetMesNo(int mes_no, bool add)
	{
		m_MesNo = mes_no;
		m_AddMes = add;
	}

	public int GetMesNo()
	{
		return m_MesNo;
	}

	public bool IsAddMes()
	{
		return m_AddMes;
	}

	/// <summary>&lt;item{no}&gt; is the name of member unit_id (scene id 0 to 3), or the bag's (4).</summary>
	public void SetCharaNameScene(int no, int unit_id)
	{
		if (unit_id == CPartyItemData.HUKURO_ID) {
			m_ItemTag[no] = BAG_NAME_MSG_NO;
		} else {
			m_ItemTag[no] = menu_mes.GetDQCharacterNameID(unit_id);
		}
	}

	/// <summary>&lt;item{no}&gt; is the name of item item_no (none for 0).</summary>
	public void SetGameItemNo(int no, int item_no)
	{
		m_ItemTag[no] = (item_no > 0) ? itemdata.GetItemNameSystemNo(item_no) : -1;
	}

	/// <summary>&lt;string{no}&gt; is a copy of str.</summary>
	public void SetStrBody(int no, string str)
	{
		m_StrTag[no] = str;
	}

	/// <summary>&lt;string{no}&gt; is str (strings are shared, so as SetStrBody).</summary>
	public void SetStrPtr(int no, string str)
	{
		m_StrTag[no] = str;
	}

	/// <summary>The window shows the page mark (waits for a touch) after the message, or not.</summary>
	public void SetOkuriFlag(bool flag)
	{
		m_OkuriSet = true;
		m_Okuri = flag;
	}

	/// <summary>Sets the command talk window's line width on mes.</summary>
	public void SetAutoLinefeedWCommand(CDQMes mes)
	{
		if (mes) {
			mes.SetAutoLinefeedW((uint)TALKMES_AUTOLINEFEED_W);
		}
	}

	/// <summary>
	/// Puts the tags into mes and, unless tag_only, makes the message there: a new window, or
	/// pages added to the message shown. The page mark follows SetOkuriFlag when it was set. The
	/// messages are the field menu's command messages: a window without a message table takes them.
	/// The message window shows a page whole, so the page is drawn at once (it then waits for its
	/// page to be turned). A message to add opens a window of its own when the window was closed
	/// meanwhile (a question closes it when answered).
	/// </summary>
	public void UpdateMess(CMessage mes, bool tag_only)
	{
		if (!mes) {
			return;
		}
		if (mes.lpTextLineTbl == null) {
			mes.SetBuff(dq_menu.GetCmdMessageTable());
		}
		for (int i = 0; i < TAG_NUM; i++) {
			mes.SetItemNo(i, m_ItemTag[i]);
			mes.SetStr(i, m_StrTag[i]);
		}
		if (tag_only || m_MesNo < 0) {
			return;
		}
		mes.SetFontDrawSkipFlg(true);
		if (m_AddMes && mes.Control != null && mes.Control.IsOpened()) {
			mes.MakeMesWinAdd(m_MesNo);
		} else {
			mes.MakeMesWin(m_MesNo);
		}
		if (m_OkuriSet) {
			menu_mes.MessageOkuriSwitch(mes, m_Okuri);
		}
	}
}
