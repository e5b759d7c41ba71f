/// <summary>
/// Sounds of the system sound bank beyond the interface's own (SystemSeCall.SystemSeId, 0 to 5):
/// dq_sound.SystemSePlay plays them by number.
/// </summary>
public enum SEQ_SE_SYSTEM
{
	SYS_DEAD = 6,	// 全滅
}
