/// <summary>
/// Identifies which name-input button was pressed; None, at zero, means no press.
/// </summary>
public enum eNameInputPressBtn
{
	None = 0,
	DesideBtn,
	BackBtn,
	SmallBtn,
	DakutenBtn,
	HandakutenBtn,
	HiraBtn,
	KataBtn,
	BigSmallBtn,
};
