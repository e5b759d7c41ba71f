// Plain stand-in for the battle's streamed voices and sounds: it keeps whether the battle's stream is open and the frames it ran; nothing is played.
/// <summary>
/// The battle's stream (voices of the battle): opened with the battle, stepped every frame, and
/// closed and deleted at its end.
/// </summary>
public static class btl_strm
{
	static bool s_open;
	static int s_frame;

	public static void InitBtlStream()
	{
		s_open = true;
		s_frame = 0;
	}

	public static void StepBtlStream()
	{
		if (s_open) {
			s_frame++;
		}
	}

	/// <summary>Waits for the stream's reads (nothing is read here).</summary>
	public static void SyncBtlStream()
	{
	}

	public static void CloseBtlStream()
	{
		s_open = false;
	}

	public static void DeleteBtlStream()
	{
		s_open = false;
		s_frame = 0;
	}

	public static bool IsOpen()
	{
		return s_open;
	}
}
