using UnityEngine;

/// <summary>
/// The message control of a message shown in a label of a window: the owner's text goes into the
/// label whole (no pages, no drawing speed), and closing empties the label. The label keeps its
/// place, size and frame in its window.
/// </summary>
public class LabelMessageControl : IMessageControl
{
	UILabel _label;
	bool _opened;

	public LabelMessageControl(UILabel label)
	{
		_label = label;
	}

	public string Text
	{
		get
		{
			return GetText();
		}
		set
		{
			_label.text = value;
		}
	}

	public void Open(CMessage owner)
	{
		Owner = owner;
		_opened = true;
		_label.enabled = true;
	}

	public int NowPage { get; set; }
	public int DrawCount { get; set; }

	public CMessage Owner
	{
		get; set;
	}

	public bool IsOpened()
	{
		return _opened;
	}

	public void Close()
	{
		if (!_opened) {
			return;
		}
		_label.text = string.Empty;
		Owner = null;
		_opened = false;
	}

	// The label has no drawing state, place or frame of its own to change.
	public void Reset() {}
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

	// The whole text is shown at once, so there are no pages.
	public bool AddPage(string msg)
	{
		return false;
	}

	public void GoNextPage() {}

	public int GetPageNum()
	{
		return 0;
	}

	public bool IsDrawFinished()
	{
		return true;
	}

	public string GetText()
	{
		return _label.text;
	}

	public bool UseReplaceTag()
	{
		// The owner fills the message's tags before the text reaches the label.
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
