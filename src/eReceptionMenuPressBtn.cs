/// <summary>
/// Identifies a reception-menu press as High or Low; None, zero, means none.
/// </summary>
public enum eReceptionMenuPressBtn
{
	None = 0,
	High,
	Low,
};
