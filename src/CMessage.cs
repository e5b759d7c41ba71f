using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// A message window. It makes a message from its message table (SetBuff) or its message file
/// (SetMesFileBuff) by id, or from a text, fills the tags set for it (&lt;value0&gt;.. numbers,
/// &lt;string0&gt;.. texts, &lt;item0&gt;.. system strings such as names, &lt;color0&gt;..&lt;/color&gt;
/// a text in a color) and cuts it into
/// pages at &lt;page&gt; (and, with an automatic line feed width, at the lines a page holds).
/// The page shown goes to its control (IMessageControl: a window, a label or a holder); Step
/// draws it a few characters a frame and State tells where the window is (MES_STS).
/// </summary>
public class CMessage : CppClass
{
	public enum COLOR_ID
	{
		WHITE = 0,
		BROWN,
	}

	/// <summary>How the numbers of the value tags are written.</summary>
	public enum DIGIT_DRAW_MODE
	{
		NORMAL = 0,		// 半角数字
		ZENKAKU,		// 全角数字
	}

	/// <summary>How the first letter of a name is written.</summary>
	public enum CAP_FLAG
	{
		AUTO = 0,		// そのまま
		UPPER,			// 大文字
		LOWER,			// 小文字
	}

	public const int	TAG_NUM				= 12;	// the status page shows twelve string tags in one label
	public const string	PAGE_TAG			= "<page>";
	public const float	DEFAULT_DRAW_SPEED	= 1.0f;		// 1フレームの文字数
	public const float	DEFAULT_HALF_FONT_W_PERCENT = 50.0f;

	static readonly Regex TAG_REGEX = new Regex("<(value|string|item)([0-9]+)>");
	static readonly Regex COLOR_TAG_REGEX = new Regex("<color([0-9]+)>(.*?)</color>", RegexOptions.Singleline);

	protected IMessageControl	m_Control;

	/// <summary>The message table made by SetBuff (id and text of each message).</summary>
	public CMsgString[]			lpTextLineTbl;

	string		m_MesFileBuff;
	int			m_MesFileSize;
	string		m_MesMakePtr;

	/// <summary>The id of the message made last (-1: a text, or none).</summary>
	public int	MakeMesNo = -1;

	// Tags.
	bool[]		m_ValueSet	= new bool[TAG_NUM];
	int[]		m_Value		= new int[TAG_NUM];
	int[]		m_ValueKeta	= new int[TAG_NUM];
	string[]	m_Str		= new string[TAG_NUM];
	int[]		m_ItemNo	= new int[TAG_NUM];
	string[]	m_TagColor	= new string[TAG_NUM];

	// Pages and drawing.
	List<string>	m_Pages = new List<string>();
	int				m_NowPage;
	int				m_State = MES_STS.MES_STS_NONE;
	float			m_DrawCount;

	// Settings.
	int				m_PresetType;
	float			m_DrawSpeed;
	bool			m_FontDrawSkipFlg;
	int				m_CursorGyou;
	bool			m_WindowCloseFlg;
	float			m_DQWinCPX;
	float			m_DQWinCPY;
	int				m_GyouSpace;
	bool			m_Surprise;
	bool			m_WindowFlg;
	font.FUCHI		m_DrawFuchi;
	bool			m_AsterkakkoClearanceFlg;
	bool			m_KagikakkoNonVoiceSeFlg;
	bool			m_VoiceStreamFlag;
	uint			m_AutoLinefeedW;
	int				m_AutoLinefeedGyouMax;
	message.WINDOW_KIND	m_WindowKind;
	float			m_HalfFontWPercent;
	bool			m_AbsWinSet;
	short			m_AbsWinX;
	short			m_AbsWinY;
	int				m_FukidashiPos;
	COLOR_ID		m_DefColorId;
	DIGIT_DRAW_MODE	m_DigitDrawMode;
	bool			m_AutoCenteringH;

	public CFont	Font = new CFont();

	/// <summary>A window of the main message window.</summary>
	public CMessage() : this(MessageWindowManager.Instance.Controller)
	{
	}

	public CMessage(IMessageControl control)
	{
		m_Control = control;
		Init();
	}

	/// <summary>Like a C++ pointer: a message converts to true when it is set.</summary>
	public static implicit operator bool(CMessage mes)
	{
		return mes != null;
	}

	public IMessageControl Control
	{
		get { return m_Control; }
	}

	/// <summary>True while the control is open with this message (a control may be shared by several).</summary>
	bool IsControlOwner()
	{
		return m_Control != null && m_Control.IsOpened() && m_Control.Owner == this;
	}

	//-------------------------------------------------------------- settings

	/// <summary>Sets the window and its tags back to their first state (the buffers stay).</summary>
	public void Init()
	{
		if (IsControlOwner()) {
			m_Control.Close();
		}
		m_Pages.Clear();
		m_NowPage = 0;
		m_State = MES_STS.MES_STS_NONE;
		m_DrawCount = 0.0f;
		MakeMesNo = -1;
		m_MesMakePtr = null;
		ClearTag();
		Font.Init();
		Preset(0);
	}

	/// <summary>The settings of window type type; every type begins from the normal talk window's.</summary>
	public void Preset(int type)
	{
		m_PresetType = type;
		m_DrawSpeed = DEFAULT_DRAW_SPEED;
		m_FontDrawSkipFlg = false;
		m_CursorGyou = -1;
		m_WindowCloseFlg = true;
		ResetDQWinCP();
		m_GyouSpace = 0;
		m_Surprise = false;
		m_WindowFlg = true;
		m_DrawFuchi = font.FUCHI.NONE;
		m_AsterkakkoClearanceFlg = false;
		m_KagikakkoNonVoiceSeFlg = false;
		m_AutoLinefeedW = 0;
		m_AutoLinefeedGyouMax = 0;
		m_WindowKind = message.WINDOW_KIND.NORMAL;
		m_HalfFontWPercent = DEFAULT_HALF_FONT_W_PERCENT;
		m_AbsWinSet = false;
		m_FukidashiPos = 0;
		m_DefColorId = COLOR_ID.WHITE;
		m_DigitDrawMode = DIGIT_DRAW_MODE.NORMAL;
		FontW = Font.GetClearanceW();
		DrawOkuri = true;
		CloseSeFlg = true;
		CursorAutoCenteringH = false;
		m_AutoCenteringH = false;
		WindowMode = type;
		QuestionGyou = 0;
	}

	/// <summary>Copies src's window settings (mode 1: all of them).</summary>
	public void SetEtc(CMessage src, int mode)
	{
		if (!src || mode == 0) {
			return;
		}
		m_DrawSpeed = src.m_DrawSpeed;
		m_CursorGyou = src.m_CursorGyou;
		m_WindowCloseFlg = src.m_WindowCloseFlg;
		m_DQWinCPX = src.m_DQWinCPX;
		m_DQWinCPY = src.m_DQWinCPY;
		m_GyouSpace = src.m_GyouSpace;
		m_Surprise = src.m_Surprise;
		m_WindowFlg = src.m_WindowFlg;
		m_DrawFuchi = src.m_DrawFuchi;
		m_AsterkakkoClearanceFlg = src.m_AsterkakkoClearanceFlg;
		m_KagikakkoNonVoiceSeFlg = src.m_KagikakkoNonVoiceSeFlg;
		m_VoiceStreamFlag = src.m_VoiceStreamFlag;
		m_AutoLinefeedW = src.m_AutoLinefeedW;
		m_AutoLinefeedGyouMax = src.m_AutoLinefeedGyouMax;
		m_WindowKind = src.m_WindowKind;
		m_HalfFontWPercent = src.m_HalfFontWPercent;
		m_DefColorId = src.m_DefColorId;
		m_DigitDrawMode = src.m_DigitDrawMode;
		FontW = src.FontW;
		DrawOkuri = src.DrawOkuri;
		CloseSeFlg = src.CloseSeFlg;
		AutoCenteringH = src.AutoCenteringH;
		CursorAutoCenteringH = src.CursorAutoCenteringH;
	}

	/// <summary>The page cursor (okuri) is shown while a page waits.</summary>
	public bool DrawOkuri { get; set; }

	/// <summary>The close sound is played when the window closes.</summary>
	public bool CloseSeFlg { get; set; }

	/// <summary>Each line is centred in the window.</summary>
	public bool AutoCenteringH
	{
		get { return m_AutoCenteringH; }
		set
		{
			m_AutoCenteringH = value;
			if (m_Control != null) {
				m_Control.SetCenteringLabel(value);
			}
		}
	}

	/// <summary>The lines of a cursor choice are centred.</summary>
	public bool CursorAutoCenteringH { get; set; }

	public int WindowMode { get; protected set; }

	/// <summary>The number of choice lines of a question window.</summary>
	public int QuestionGyou { get; protected set; }

	/// <summary>The width of a full-width character, in dots.</summary>
	public int FontW { get; set; }

	/// <summary>The icons of the text keep their own place rather than one in the line.</summary>
	public bool IsIconFreePosMode { get; set; }

	/// <summary>
	/// Drops the icon glyphs laid over the text (the quantity window's gold label asks it once
	/// made). This layer lays no glyphs over a text, so there is none to drop.
	/// </summary>
	public void ClearIconFont()
	{
	}

	public void SetWindowMode(int mode)
	{
		WindowMode = mode;
	}

	/// <summary>Characters drawn a frame; 0 or less draws each page whole at once.</summary>
	public void SetDrawSpeed(float speed)
	{
		m_DrawSpeed = speed;
	}

	public bool GetFontDrawSkipFlg()
	{
		return m_FontDrawSkipFlg;
	}

	/// <summary>With the skip flag every page is drawn whole at once.</summary>
	public void SetFontDrawSkipFlg(bool flag)
	{
		m_FontDrawSkipFlg = flag;
	}

	/// <summary>The skip button: the page being drawn is drawn to its end now.</summary>
	public void MoveMesWinTbl_forward_skipbutton()
	{
		if (m_State == MES_STS.MES_STS_TOP || m_State == MES_STS.MES_STS_DRAW) {
			m_DrawCount = GetPageLength();
			EndPageDraw();
		}
	}

	/// <summary>The line the cursor stands on (-1: no cursor).</summary>
	public void SetCursorGyou(int gyou)
	{
		m_CursorGyou = gyou;
	}

	/// <summary>true: the window closes after its last page; false: it stays open.</summary>
	public void SetWindowCloseFlg(bool flag)
	{
		m_WindowCloseFlg = flag;
	}

	public bool GetWindowCloseFlg()
	{
		return m_WindowCloseFlg;
	}

	/// <summary>The window's centre, as a part of the screen's width and height.</summary>
	public void SetDQWinCP(float x, float y)
	{
		m_DQWinCPX = x;
		m_DQWinCPY = y;
	}

	public void ResetDQWinCP()
	{
		m_DQWinCPX = 0.5f;
		m_DQWinCPY = 0.5f;
	}

	public void SetGyouSpace(int space)
	{
		m_GyouSpace = space;
	}

	/// <summary>The next window is the jagged "surprise" balloon.</summary>
	public void SetSurprise()
	{
		m_Surprise = true;
	}

	/// <summary>Shows or hides the window's frame.</summary>
	public void SetWindowFlg(bool flag)
	{
		m_WindowFlg = flag;
		if (m_Control != null) {
			m_Control.SetDispFrame(flag);
		}
	}

	public void SetDrawFuchi(font.FUCHI fuchi)
	{
		m_DrawFuchi = fuchi;
	}

	public void SetAsterkakkoClearanceFlg(bool flag)
	{
		m_AsterkakkoClearanceFlg = flag;
	}

	public void Set_Kagikakko_NonVoiceSe_Flg(bool flag)
	{
		m_KagikakkoNonVoiceSeFlg = flag;
	}

	/// <summary>The message's voice comes from a stream.</summary>
	public void SetVoiceStreamFlag(bool is_on)
	{
		m_VoiceStreamFlag = is_on;
	}

	public bool GetVoiceStreamFlag()
	{
		return m_VoiceStreamFlag;
	}

	/// <summary>Lines wider than w dots are broken (0: no automatic line feed).</summary>
	public void SetAutoLinefeedW(uint w)
	{
		m_AutoLinefeedW = w;
	}

	/// <summary>With the automatic line feed, a page holds at most max lines (0: no limit).</summary>
	public void SetAutoLinefeedGyouMax(int max)
	{
		m_AutoLinefeedGyouMax = max;
	}

	public void SetWindowKind(message.WINDOW_KIND kind)
	{
		m_WindowKind = kind;
	}

	/// <summary>The width of a half-width character, as a percentage of FontW.</summary>
	public void SetHalfFontWPercent(float percent)
	{
		m_HalfFontWPercent = percent;
	}

	/// <summary>Places the window at x, y of the screen.</summary>
	public void SetAbsWinXY(short x, short y)
	{
		m_AbsWinSet = true;
		m_AbsWinX = x;
		m_AbsWinY = y;
		if (m_Control != null) {
			m_Control.SetPos(new Vector3(x, y, 0.0f));
		}
	}

	public void ResetAbsWinXY()
	{
		m_AbsWinSet = false;
		m_AbsWinX = 0;
		m_AbsWinY = 0;
	}

	/// <summary>The place of the balloon's tail (fukidashi) for the next window.</summary>
	public void AbsFukidashiPosSet(int pos)
	{
		m_FukidashiPos = pos;
	}

	public void SetDefColorId(COLOR_ID id)
	{
		m_DefColorId = id;
	}

	public void SetDigitDrawMode(DIGIT_DRAW_MODE mode)
	{
		m_DigitDrawMode = mode;
	}

	//-------------------------------------------------------------- tags

	void ClearTag()
	{
		for (int i = 0; i < TAG_NUM; i++) {
			m_ValueSet[i] = false;
			m_Value[i] = 0;
			m_ValueKeta[i] = 0;
			m_Str[i] = null;
			m_ItemNo[i] = -1;
			m_TagColor[i] = null;
		}
	}

	/// <summary>Sets &lt;value0&gt;.</summary>
	public void SetValue(int value)
	{
		SetValue(0, value, 0);
	}

	/// <summary>Sets &lt;value{no}&gt;; keta above 0 right-aligns the number in that many columns.</summary>
	public void SetValue(int no, int value, int keta)
	{
		m_ValueSet[no] = true;
		m_Value[no] = value;
		m_ValueKeta[no] = keta;
	}

	/// <summary>Sets &lt;string{no}&gt;.</summary>
	public void SetStr(int no, string str)
	{
		m_Str[no] = str;
	}

	/// <summary>Sets &lt;item{no}&gt; to system string sys_no (an item's name, a person's name, ...).</summary>
	public void SetItemNo(int no, int sys_no)
	{
		m_ItemNo[no] = sys_no;
	}

	/// <summary>The color of the color tag no: &lt;color{no}&gt;..&lt;/color&gt; is shown in it.</summary>
	public void SetTagColor2(int no, Color color)
	{
		Color32 c = color;
		m_TagColor[no] = string.Format("{0:x2}{1:x2}{2:x2}", c.r, c.g, c.b);
	}

	string GetValueString(int no)
	{
		string str = m_Value[no].ToString();
		if (m_ValueKeta[no] > str.Length) {
			str = str.PadLeft(m_ValueKeta[no]);
		}
		if (m_DigitDrawMode == DIGIT_DRAW_MODE.ZENKAKU) {
			StringBuilder sb = new StringBuilder(str.Length);
			foreach (char c in str) {
				sb.Append(('0' <= c && c <= '9') ? (char)('０' + (c - '0')) : c);
			}
			str = sb.ToString();
		}
		return str;
	}

	/// <summary>
	/// The text with its tags filled (a tag not set gives nothing) and its color tags made into
	/// the label's color codes (a color not set shows the text plain).
	/// </summary>
	public string ReplaceTag(string text)
	{
		if (string.IsNullOrEmpty(text)) {
			return text;
		}
		text = COLOR_TAG_REGEX.Replace(text, m => {
			int no = int.Parse(m.Groups[1].Value);
			string color = (no < TAG_NUM) ? m_TagColor[no] : null;
			return (color != null) ? "[" + color + "]" + m.Groups[2].Value + "[-]" : m.Groups[2].Value;
		});
		return TAG_REGEX.Replace(text, m => {
			int no = int.Parse(m.Groups[2].Value);
			if (no >= TAG_NUM) {
				return m.Value;
			}
			string str = null;
			switch (m.Groups[1].Value) {
			case "value":
				str = m_ValueSet[no] ? GetValueString(no) : null;
				break;
			case "string":
				str = m_Str[no];
				break;
			case "item":
				str = (m_ItemNo[no] >= 0) ? mloop.GetSystemString(m_ItemNo[no]) : null;
				break;
			}
			return str ?? string.Empty;
		});
	}

	//-------------------------------------------------------------- buffers

	/// <summary>The message table messages are made from by id.</summary>
	public void SetBuff(CMsgString[] tbl)
	{
		lpTextLineTbl = tbl;
	}

	/// <summary>A message file ("@id" blocks) messages are taken from; null forgets it.</summary>
	public void SetMesFileBuff(byte[] buff, int size)
	{
		if (buff == null) {
			m_MesFileBuff = null;
			m_MesFileSize = 0;
			return;
		}
		m_MesFileBuff = new BytePtr(buff).GetFileString(size);
		m_MesFileSize = size;
	}

	public string GetMesFileBuff()
	{
		return m_MesFileBuff;
	}

	public int GetMesFileSize()
	{
		return m_MesFileSize;
	}

	/// <summary>
	/// The text of message id in a message file of "@id" blocks (see
	/// TextDataAnalyzer.AtMarkIndexFormat), its lines joined by line breaks; null when the file
	/// has no such message.
	/// </summary>
	public static string GetBuffMesIdPtr(string buff, int size, int id)
	{
		if (buff == null || size <= 0) {
			return null;
		}
		if (size < buff.Length) {
			buff = buff.Substring(0, size);
		}
		TextDataAnalyzer.AtMarkIndexFormat format = new TextDataAnalyzer.AtMarkIndexFormat();
		format.Exec(buff);
		for (int i = 0; i < format.GetElementNum(); i++) {
			TextDataAnalyzer.AtMarkIndexFormat.Element element = format.GetElement(i);
			if (element.index == id) {
				return string.Join("\n", element.lines).TrimEnd('\r', '\n');
			}
		}
		return null;
	}

	/// <summary>The text the next MakeMesWin2 makes (a text found in the message file).</summary>
	public void SetMesMakePtr(string ptr)
	{
		m_MesMakePtr = ptr;
	}

	public string GetMesMakePtr()
	{
		return m_MesMakePtr;
	}

	/// <summary>The text of message id: from the message table, else from the message file; null when neither has it.</summary>
	public string GetMesText(int id)
	{
		string text = null;
		if (lpTextLineTbl != null) {
			text = CMsgString.GetStr(lpTextLineTbl, id);
		}
		if (text == null && m_MesFileBuff != null) {
			text = GetBuffMesIdPtr(m_MesFileBuff, m_MesFileSize, id);
		}
		return text;
	}

	//-------------------------------------------------------------- making

	/// <summary>Opens the window with message id (an id the buffers lack makes an empty window).</summary>
	public void MakeMesWin(int id)
	{
		string text = GetMesText(id);
		if (text == null) {
			Debug.LogWarning("CMessage: no message " + id);
		}
		MakeMesWinText(text);
		MakeMesNo = id;
	}

	/// <summary>Opens the window with a text.</summary>
	public void MakeMesWin(string text)
	{
		MakeMesWinText(text);
		MakeMesNo = -1;
	}

	/// <summary>Opens the window with a text taken from the message file (GetMesMakePtr).</summary>
	public void MakeMesWin2(string ptr)
	{
		MakeMesWinText(ptr);
		MakeMesNo = -1;
	}

	/// <summary>Adds message id as pages to come; -1 adds a line break to the last page.</summary>
	public void MakeMesWinAdd(int id)
	{
		if (id == -1) {
			if (m_Pages.Count == 0) {
				MakeMesWinText("\n");
			} else {
				m_Pages[m_Pages.Count - 1] += "\n";
				if (m_NowPage == m_Pages.Count - 1) {
					ShowPage();
				}
			}
			return;
		}
		string text = GetMesText(id);
		if (text == null) {
			Debug.LogWarning("CMessage: no message " + id);
		}
		MakeMesWinAdd(text);
	}

	/// <summary>Adds a text as pages to come (opens the window when none is open).</summary>
	public void MakeMesWinAdd(string text)
	{
		if (m_Pages.Count == 0 || m_State == MES_STS.MES_STS_NONE) {
			MakeMesWinText(text);
			return;
		}
		List<string> pages = MakePages(text);
		foreach (string page in pages) {
			m_Pages.Add(page);
			m_Control.AddPage(page);
		}
		if (m_State == MES_STS.MES_STS_DRAW_END) {
			m_State = MES_STS.MES_STS_WAIT;
		}
	}

	void MakeMesWinText(string text)
	{
		m_Pages = MakePages(text);
		m_NowPage = 0;
		if (!m_Control.IsOpened()) {
			m_Control.Open(this);
		}
		m_Control.Owner = this;
		m_Control.Reset();
		m_Control.NowPage = 0;
		m_Control.SetCenteringLabel(m_AutoCenteringH);
		m_Control.SetDispFrame(m_WindowFlg);
		if (m_AbsWinSet) {
			m_Control.SetPos(new Vector3(m_AbsWinX, m_AbsWinY, 0.0f));
		}
		ShowPage();
		for (int i = 1; i < m_Pages.Count; i++) {
			m_Control.AddPage(m_Pages[i]);
		}
		m_Surprise = false;
		m_State = MES_STS.MES_STS_TOP;
		if (m_DrawSpeed <= 0.0f || m_FontDrawSkipFlg) {
			m_DrawCount = GetPageLength();
			EndPageDraw();
		}
	}

	/// <summary>The pages of a text: its tags filled, cut at the page tags and at the automatic line feed.</summary>
	List<string> MakePages(string text)
	{
		if (text == null) {
			text = string.Empty;
		}
		if (m_Control == null || m_Control.UseReplaceTag()) {
			text = ReplaceTag(text);
		}
		List<string> pages = new List<string>();
		foreach (string page in text.Split(new string[] { PAGE_TAG }, System.StringSplitOptions.None)) {
			if (m_AutoLinefeedW == 0) {
				pages.Add(page);
				continue;
			}
			List<string> lines = new List<string>();
			foreach (string line in page.Split('\n')) {
				BreakLine(line, lines);
			}
			int max = (m_AutoLinefeedGyouMax > 0) ? m_AutoLinefeedGyouMax : lines.Count;
			for (int i = 0; i < lines.Count; i += max) {
				pages.Add(string.Join("\n", lines.GetRange(i, System.Math.Min(max, lines.Count - i)).ToArray()));
			}
		}
		return pages;
	}

	/// <summary>Breaks a line at the automatic line feed width: after the last space that fits, else after the last character that fits.</summary>
	void BreakLine(string line, List<string> lines)
	{
		while (GetStringW(line) > (int)m_AutoLinefeedW && line.Length > 1) {
			int w = 0;
			int fit = 0;
			while (fit < line.Length && w + GetCharW(line[fit]) <= (int)m_AutoLinefeedW) {
				w += GetCharW(line[fit]);
				fit++;
			}
			if (fit == 0) {
				fit = 1;
			}
			int cut = line.LastIndexOf(' ', fit - 1, fit);
			if (cut > 0) {
				lines.Add(line.Substring(0, cut));
				line = line.Substring(cut + 1);
			} else {
				lines.Add(line.Substring(0, fit));
				line = line.Substring(fit);
			}
		}
		lines.Add(line);
	}

	void ShowPage()
	{
		m_Control.NowPage = m_NowPage;
		m_Control.DrawCount = 0;
		m_DrawCount = 0.0f;
		m_Control.Text = GetPageText();
	}

	string GetPageText()
	{
		return (m_NowPage < m_Pages.Count) ? m_Pages[m_NowPage] : string.Empty;
	}

	int GetPageLength()
	{
		return GetPageText().Length;
	}

	/// <summary>The page is drawn: the window waits for the next page, or for its close at the last.</summary>
	void EndPageDraw()
	{
		m_Control.DrawCount = GetPageLength();
		m_State = (m_NowPage < m_Pages.Count - 1) ? MES_STS.MES_STS_WAIT : MES_STS.MES_STS_DRAW_END;
	}

	//-------------------------------------------------------------- running

	public int State()
	{
		return m_State;
	}

	/// <summary>Draws the page a frame further (DrawSpeed characters).</summary>
	public void Step()
	{
		switch (m_State) {
		case MES_STS.MES_STS_TOP:
			m_State = MES_STS.MES_STS_DRAW;
			goto case MES_STS.MES_STS_DRAW;
		case MES_STS.MES_STS_DRAW:
			if (m_DrawSpeed <= 0.0f || m_FontDrawSkipFlg) {
				m_DrawCount = GetPageLength();
			} else {
				m_DrawCount += m_DrawSpeed;
			}
			m_Control.DrawCount = Mathf.Min((int)m_DrawCount, GetPageLength());
			if (m_DrawCount >= GetPageLength() && m_Control.IsDrawFinished()) {
				EndPageDraw();
			}
			break;
		case MES_STS.MES_STS_CLOSE:
			m_State = MES_STS.MES_STS_NONE;
			break;
		}
	}

	/// <summary>Gives the control the page shown, as far as it is drawn.</summary>
	public void Draw()
	{
		if (m_State == MES_STS.MES_STS_NONE || !IsControlOwner()) {
			return;
		}
		if (m_Control.GetText() != GetPageText()) {
			m_Control.Text = GetPageText();
		}
		m_Control.DrawCount = Mathf.Min((int)m_DrawCount, GetPageLength());
	}

	/// <summary>Moves to the next page (when a page is waiting).</summary>
	public void GoNextPage()
	{
		if (m_NowPage >= m_Pages.Count - 1) {
			return;
		}
		m_NowPage++;
		m_Control.GoNextPage();
		ShowPage();
		m_State = MES_STS.MES_STS_DRAW;
		if (m_DrawSpeed <= 0.0f || m_FontDrawSkipFlg) {
			m_DrawCount = GetPageLength();
			EndPageDraw();
		}
	}

	public int GetPageNum()
	{
		return m_Pages.Count;
	}

	public int GetNowPage()
	{
		return m_NowPage;
	}

	/// <summary>Closes the window and forgets its pages.</summary>
	public void CloseMesWin()
	{
		if (IsControlOwner()) {
			m_Control.Close();
		}
		m_Pages.Clear();
		m_NowPage = 0;
		m_DrawCount = 0.0f;
		m_State = MES_STS.MES_STS_NONE;
	}

	/// <summary>The text of the page shown (its tags filled).</summary>
	public string GetText()
	{
		return GetPageText();
	}

	/// <summary>True when the message made has a line gyou (from 0, over all its pages).</summary>
	public bool CheckMesNo(int gyou)
	{
		if (gyou < 0) {
			return false;
		}
		int lines = 0;
		foreach (string page in m_Pages) {
			lines += page.Split('\n').Length;
		}
		return gyou < lines;
	}

	//-------------------------------------------------------------- widths

	int GetCharW(char c)
	{
		return (c < 0x80) ? (int)(FontW * m_HalfFontWPercent / 100.0f) : FontW;
	}

	int GetStringW(string str)
	{
		int w = 0;
		foreach (char c in str) {
			w += GetCharW(c);
		}
		return w;
	}

	/// <summary>The width in dots of line gyou of the page shown (0 past its last line).</summary>
	public int GetGyouW(int gyou)
	{
		string[] lines = GetPageText().Split('\n');
		if (gyou < 0 || gyou >= lines.Length) {
			return 0;
		}
		return GetStringW(lines[gyou]);
	}

	/// <summary>
	/// For a name that ends with the party word (a member's name followed by the word for "and
	/// company"): res is the name with its first letter written as cap asks, and the result is
	/// the party word's length. Otherwise res is the name and the result 0. start is where the
	/// name begins in name_str.
	/// </summary>
	public int GetPartyMemberNameEndWithPartyWord(string party_word, string name_str, int start, out string res, CAP_FLAG cap)
	{
		res = name_str;
		if (string.IsNullOrEmpty(party_word) || string.IsNullOrEmpty(name_str) || start >= name_str.Length) {
			return 0;
		}
		string name = name_str.Substring(start);
		if (!name.EndsWith(party_word) || name.Length == party_word.Length) {
			return 0;
		}
		switch (cap) {
		case CAP_FLAG.UPPER:
			name = char.ToUpper(name[0]) + name.Substring(1);
			break;
		case CAP_FLAG.LOWER:
			name = char.ToLower(name[0]) + name.Substring(1);
			break;
		}
		res = name;
		return party_word.Length;
	}
}
