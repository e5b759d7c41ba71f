using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A control that only collects a message's pages, for a caller that makes a message to take its
/// text (MsgUtility): Text holds the pages, Text[0] the first.
/// </summary>
public class TempMessageControl : IMessageControl
{
	bool _opened;

	/// <summary>The pages made, in order.</summary>
	public List<string> Text = new List<string>();

	/// <summary>The page shown; setting it writes the page NowPage.</summary>
	string IMessageControl.Text
	{
		get { return GetText(); }
		set
		{
			while (Text.Count <= NowPage) {
				Text.Add(string.Empty);
			}
			Text[NowPage] = value ?? string.Empty;
		}
	}

	public int NowPage { get; set; }
	public int DrawCount { get; set; }
	public CMessage Owner { get; set; }

	public void Open(CMessage owner)
	{
		Owner = owner;
		_opened = true;
	}

	public bool IsOpened()
	{
		return _opened;
	}

	/// <summary>The pages stay to be read after the message is closed.</summary>
	public void Close()
	{
		Owner = null;
		_opened = false;
	}

	public void Reset()
	{
		Text.Clear();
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

	public bool AddPage(string msg)
	{
		Text.Add(msg ?? string.Empty);
		return true;
	}

	public void GoNextPage()
	{
		if (NowPage < Text.Count - 1) {
			NowPage++;
		}
		DrawCount = 0;
	}

	public int GetPageNum()
	{
		return Text.Count;
	}

	public bool IsDrawFinished()
	{
		return true;
	}

	public string GetText()
	{
		return (NowPage < Text.Count) ? Text[NowPage] : string.Empty;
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
