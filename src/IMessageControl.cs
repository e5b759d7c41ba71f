using UnityEngine;

/// <summary>
/// What a CMessage writes its text into: a window, a label or a plain holder. The owner (the
/// CMessage) opens it, gives it the page being shown (Text) and pages to come (AddPage), and asks
/// it whether the page is drawn to the end.
/// </summary>
public interface IMessageControl
{
	/// <summary>The text of the page shown.</summary>
	string Text { get; set; }

	/// <summary>The page shown (from 0) and the characters of it drawn so far.</summary>
	int NowPage { get; set; }
	int DrawCount { get; set; }

	/// <summary>The message that opened the control.</summary>
	CMessage Owner { get; set; }

	void Open(CMessage owner);
	bool IsOpened();
	void Close();

	/// <summary>Forgets the pages and the drawing state.</summary>
	void Reset();
	void SetDrawType(MessageControlDefs.DrawType type);

	void SetPos(Vector3 pos);
	void SetScale(Vector3 scale);
	Vector3 GetSize();
	void SetLabelPosOfs(Vector2 ofs);
	void SetDispFrame(bool disp);
	bool IsDispFrame();

	/// <summary>The width the text takes when shown (0 where the control measures nothing).</summary>
	float GetTextWidth(string text);

	/// <summary>Keeps a page to come; false when the control holds no pages of its own.</summary>
	bool AddPage(string msg);
	void GoNextPage();
	int GetPageNum();
	bool IsDrawFinished();
	string GetText();

	/// <summary>True when the owner fills the message's tags before the text reaches the control.</summary>
	bool UseReplaceTag();
	/// <summary>True when the owner picks the branches of branch tags.</summary>
	bool UseBranchTag();
	/// <summary>True when the control shows the speaker's name in a tab of its own.</summary>
	bool HasNameTab();

	void SetCenteringLabel(bool sw2);
	bool IsCenteringLabel();
}
