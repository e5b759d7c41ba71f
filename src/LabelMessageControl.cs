using UnityEngine;

/// <summary>
/// The message control of a message shown in a label of a window: the owner's text goes into the
/// label whole (no pages, no drawing speed), and closing empties the label. The label keeps its
/// place, size and frame in its window.
/// </summary>
public class LabelMessageControl : NullMessageControl
{
	UILabel _label;

	public LabelMessageControl(UILabel label)
	{
		_label = label;
	}

	public override string Text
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

	public override void Open(CMessage owner)
	{
		base.Open(owner);
		_label.enabled = true;
	}

	public override void Close()
	{
		if (!_opened) {
			return;
		}
		_label.text = string.Empty;
		base.Close();
	}

	// The label has no drawing state of its own to reset.
	public override void Reset() {}

	public override string GetText()
	{
		return _label.text;
	}
}
