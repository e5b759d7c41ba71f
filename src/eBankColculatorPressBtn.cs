/// <summary>The bank keypad's buttons that its controller acts on; None while neither was pressed.</summary>
public enum eBankColculatorPressBtn
{
	None = 0,
	Clear,
	Fix,
}
