/// <summary>
/// Identifies a press on the rank list; None, at zero, means nothing pressed.
/// </summary>
public enum eRankListPressBtn
{
	None = 0,
	Fix,
};
