/// <summary>
/// Holds a fixed-capacity queue of up to 24 stream messages together with a status value. Init
/// empties the queue and sets the status to NOT_READY.
/// </summary>
public class SeMessageCommand
{
	public CSndStream.STATUS status { get; set; }

	public void Init()
	{
		this.messageQueue.Reset();
		this.status = CSndStream.STATUS.NOT_READY;
	}

	public void PushSeMessage(CSndStream.MESSAGE mes)
	{
		this.messageQueue.Push(mes);
	}

	public void SetStatus(CSndStream.STATUS status)
	{
		this.status = status;
	}

	public file_strm.StaticQueue<CSndStream.MESSAGE> messageQueue = new file_strm.StaticQueue<CSndStream.MESSAGE>(24);
}
