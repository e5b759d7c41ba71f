using UnityEngine;

/// <summary>
/// The control of the main message window: a message's page goes into the window of
/// MessageWindowUtility as its text (shown whole), and opening and closing open and close that
/// window. The text is also kept here, so it can be read before the window is made.
/// </summary>
public class MessageWindowControl : IMessageControl
{
	string _text = string.Empty;
	bool _opened;
	int _openCount;
	bool _centering;
	bool _dispFrame = true;

	/// <summary>The window closes by itself after the tap on its last page.</summary>
	public bool AutoClose { get; set; }

	/// <summary>The page cursor is shown even where the message would not show it.</summary>
	public bool IsForceDispSendPageCursor { get; private set; }

	/// <summary>The window itself (null until MessageWindowUtility has made it).</summary>
	public MessageWindow WindowControl
	{
		get { return MessageWindowUtility.GetWindow(); }
	}

	public string Text
	{
		get { return GetText(); }
		set
		{
			_text = value ?? string.Empty;
			if (_opened) {
				MessageWindowUtility.ResetMessageTable();
				MessageWindowUtility.AddMessage(_text, true);
			}
		}
	}

	public int NowPage { get; set; }
	public int DrawCount { get; set; }
	public CMessage Owner { get; set; }

	public void Open(CMessage owner)
	{
		Owner = owner;
		_opened = true;
		IsForceDispSendPageCursor = false;
		MessageWindowUtility.Open(MessageWindow.Style.MessageClick, MessageWindow.Position.Upper, false, AutoClose);
		_openCount = MessageWindowUtility.GetOpenCount();
	}

	public bool IsOpened()
	{
		return _opened && !MessageWindowUtility.IsWindowClosed();
	}

	public void Close()
	{
		if (!_opened) {
			return;
		}
		_opened = false;
		_text = string.Empty;
		Owner = null;
		MessageWindowUtility.Close(true);
	}

	public void Reset()
	{
		_text = string.Empty;
		NowPage = 0;
		DrawCount = 0;
	}

	public void ForceDispSendPageCursor()
	{
		IsForceDispSendPageCursor = true;
	}

	// The window's place, size and speed are its view's.
	public void SetDrawType(MessageControlDefs.DrawType type) {}
	public void SetPos(Vector3 pos) {}
	public void SetScale(Vector3 scale) {}

	public Vector3 GetSize()
	{
		return Vector3.zero;
	}

	public void SetLabelPosOfs(Vector2 ofs) {}

	public void SetDispFrame(bool disp)
	{
		_dispFrame = disp;
	}

	public bool IsDispFrame()
	{
		return _dispFrame;
	}

	public float GetTextWidth(string text)
	{
		return 0.0f;
	}

	/// <summary>The owner keeps the pages.</summary>
	public bool AddPage(string msg)
	{
		return false;
	}

	public void GoNextPage()
	{
		DrawCount = 0;
	}

	public int GetPageNum()
	{
		return 0;
	}

	/// <summary>
	/// The window shows a page whole: a CMessage's page (in the window Open opened) is drawn once
	/// it is given, the CMessage waits for the tap itself; messages put in the window directly
	/// (AddMessage, Restart) are drawn through once the reader has tapped past the last of them.
	/// </summary>
	public bool IsDrawFinished()
	{
		if (_opened && _openCount == MessageWindowUtility.GetOpenCount()) {
			return true;
		}
		return MessageWindowUtility.IsWindowClosed() || MessageWindowUtility.GetInputResult() != MessageWindowUtility.InputResult.None;
	}

	public string GetText()
	{
		return _text;
	}

	public bool UseReplaceTag()
	{
		return true;
	}

	public bool UseBranchTag()
	{
		return false;
	}

	public bool HasNameTab()
	{
		return false;
	}

	public void SetCenteringLabel(bool sw2)
	{
		_centering = sw2;
	}

	public bool IsCenteringLabel()
	{
		return _centering;
	}
}
