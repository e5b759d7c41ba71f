/// <summary>
/// System sound effects (cursor, decide, cancel, error) from the system bank.
/// </summary>
public class SystemSeCall
{
	public static void Play(SystemSeCall.SystemSeId id)
	{
		if (id == SystemSeCall.SystemSeId.DUMMY) {
			return;
		}
		dq_sound.SystemSePlay((int)id);
	}

	/// <summary>
	/// Effect numbers in the system bank.
	/// </summary>
	public enum SystemSeId
	{
		SY_CURSOR,
		SY_OK,
		SY_NG,
		SY_PS2_OK,
		DESIGN1_DECIDE1,
		SYSTEM_ERROR,
		DUMMY = -1
	}
}
