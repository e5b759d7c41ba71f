using UnityEngine;

/// <summary>
/// The control of a message with no window of its own (the menu messages, whose text the menu
/// reads back): it keeps the page text it is given and shows nothing, so every page counts as
/// drawn at once. The other windowless controls (a label's, a page collector's) start from it.
/// </summary>
public class NullMessageControl : IMessageControl
{
	string _text = string.Empty;
	protected bool _opened;

	public virtual string Text
	{
		get { return GetText(); }
		set { _text = value ?? string.Empty; }
	}

	public int NowPage { get; set; }
	public int DrawCount { get; set; }
	public CMessage Owner { get; set; }

	public virtual void Open(CMessage owner)
	{
		Owner = owner;
		_opened = true;
	}

	public bool IsOpened()
	{
		return _opened;
	}

	public virtual void Close()
	{
		_text = string.Empty;
		Owner = null;
		_opened = false;
	}

	public virtual void Reset()
	{
		_text = string.Empty;
		NowPage = 0;
		DrawCount = 0;
	}

	// Nothing is shown, so there is no place, size or frame to change.
	public void SetDrawType(MessageControlDefs.DrawType type) {}
	public void SetPos(Vector3 pos) {}
	public void SetScale(Vector3 scale) {}

	public Vector3 GetSize()
	{
		return Vector3.zero;
	}

	public void SetLabelPosOfs(Vector2 ofs) {}
	public void SetDispFrame(bool disp) {}
	public bool IsDispFrame() { return false; }

	public float GetTextWidth(string text)
	{
		return 0.0f;
	}

	// The owner keeps the pages.
	public virtual bool AddPage(string msg)
	{
		return false;
	}

	public virtual void GoNextPage() {}

	public virtual int GetPageNum()
	{
		return 0;
	}

	public bool IsDrawFinished()
	{
		return true;
	}

	public virtual string GetText()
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

	public void SetCenteringLabel(bool sw2) {}
	public bool IsCenteringLabel() { return false; }
}
