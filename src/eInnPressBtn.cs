/// <summary>The buttons of the inn's menu (iInnTopMenu); None while none was pressed.</summary>
public enum eInnPressBtn
{
	None = -1,
	Stay,
	Rest,
}
