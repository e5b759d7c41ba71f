/// <summary>The buttons of the shop's top menu (iTopMenuWindow); None while none was pressed.</summary>
public enum TopMenuPressBtn
{
	None = 0,
	Buy,
	Sell,
}
