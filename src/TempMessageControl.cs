using System.Collections.Generic;

/// <summary>
/// A control that only collects a message's pages, for a caller that makes a message to take its
/// text (MsgUtility): Text holds the pages, Text[0] the first. The pages stay to be read after the
/// message is closed.
/// </summary>
public class TempMessageControl : NullMessageControl, IMessageControl
{
	/// <summary>The pages made, in order.</summary>
	public new List<string> Text = new List<string>();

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

	public override void Reset()
	{
		Text.Clear();
		NowPage = 0;
		DrawCount = 0;
	}

	public override bool AddPage(string msg)
	{
		Text.Add(msg ?? string.Empty);
		return true;
	}

	public override void GoNextPage()
	{
		if (NowPage < Text.Count - 1) {
			NowPage++;
		}
		DrawCount = 0;
	}

	public override int GetPageNum()
	{
		return Text.Count;
	}

	public override string GetText()
	{
		return (NowPage < Text.Count) ? Text[NowPage] : string.Empty;
	}
}
