/// <summary>
/// A remembered cursor of a list that can be sorted: after a sort it can follow the row chosen
/// before (FollowLastSelectItem) instead of keeping its page and row.
/// </summary>
public class CursorSortRecordData : CursorRecordData
{
	public enum SetStyle
	{
		None = 0,
		FollowLastSelectItem,
	}

	SetStyle style = SetStyle.None;

	public SetStyle Style
	{
		get { return style; }
		set { style = value; }
	}

	public override void Reset()
	{
		base.Reset();
		style = SetStyle.None;
	}

	public override void Dump()
	{
		base.Dump();
		UIDebug.Log("CursorSortRecordData style:" + style);
	}
}
