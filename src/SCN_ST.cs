/// <summary>
/// Status bits of a scene character slot (dqCScene.GetStatus / ResetStatus).
/// </summary>
[System.Flags]
public enum SCN_ST
{
	NONE = 0,
	LOAD = 0x01,
	SHADOW_OFF = 0x02,
	CHRALPHA_1 = 0x04,
}
