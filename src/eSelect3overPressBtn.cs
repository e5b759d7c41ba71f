/// <summary>
/// Button press code where None is -1, so DesideBtn takes zero.
/// </summary>
public enum eSelect3overPressBtn
{
	None = -1,
	DesideBtn,
};
