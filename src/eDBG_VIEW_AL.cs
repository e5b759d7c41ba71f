/// <summary>
/// Debug view switches that stay on until turned off (mloop.DebugInfo.CheckAlwaysFlag).
/// </summary>
[System.Flags]
public enum eDBG_VIEW_AL
{
	NONE = 0,
	DRAW_MES_OFF = 0x01,
}
