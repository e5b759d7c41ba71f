/// <summary>A sound stream's state and the messages sent to it (SeMessageCommand queues them).</summary>
public class CSndStream
{
	public enum STATUS
	{
		NOT_READY = 0,	// 準備前
		READY,			// 再生可
	}

	public enum MESSAGE
	{
		PLAY = 0,
		STOP,
	}
}
