/// <summary>
/// The font a message draws with: its size mode, the step from one character to the next and
/// from one line to the next (the clearance), and how the 「」 brackets are drawn.
/// </summary>
public class CFont
{
	public const int DEFAULT_CLEARANCE_W = 24;
	public const int DEFAULT_CLEARANCE_H = 24;

	private font.FONT_MODE	m_FontMode;
	private int				m_ClearanceW;	// 文字間隔
	private int				m_ClearanceH;	// 行間隔
	private int				m_KagikakkoGaijiDrawFlg;

	public CFont()
	{
		Init();
	}

	public void Init()
	{
		m_FontMode = font.FONT_MODE.NORMAL;
		m_ClearanceW = DEFAULT_CLEARANCE_W;
		m_ClearanceH = DEFAULT_CLEARANCE_H;
		m_KagikakkoGaijiDrawFlg = 0;
	}

	public void SetClearance(int w, int h)
	{
		m_ClearanceW = w;
		m_ClearanceH = h;
	}

	public int GetClearanceW()
	{
		return m_ClearanceW;
	}

	public int GetClearanceH()
	{
		return m_ClearanceH;
	}

	public void SetFontMode(font.FONT_MODE mode)
	{
		m_FontMode = mode;
	}

	/// <summary>Non-zero: the 「」 brackets are drawn as the window's own bracket glyphs.</summary>
	public void SetKagikakkoGaijiDrawFlg(int flag)
	{
		m_KagikakkoGaijiDrawFlg = flag;
	}
}
