/// <summary>
/// The keypad button of the coin exchange that CtrlCoinColculator acts on (the digits act at once).
/// </summary>
public enum eCoinColculatorPressBtn
{
	None,
	Clear,
	Fix,
}
