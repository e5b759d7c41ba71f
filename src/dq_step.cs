/// <summary>
/// Per-frame stepping of the scene's parts.
/// </summary>
public static class dq_step
{
	/// <summary>Steps the scene's main message window (message 4) by a frame.</summary>
	public static void dqMessageStep(dqCScene scene)
	{
		CMessage message = scene.GetMessage(4);
		if ((bool)message) {
			message.Step();
		}
	}
}
