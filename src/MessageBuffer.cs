using System.Collections.Generic;

/// <summary>Messages waiting to be shown, taken first in, first out.</summary>
public class MessageBuffer
{
	Queue<string> messages = new Queue<string>();

	public void AddMessage(string text)
	{
		messages.Enqueue(text);
	}

	public int GetMessageNum()
	{
		return messages.Count;
	}

	/// <summary>The next message (empty when none is left).</summary>
	public string ReceiveMessage()
	{
		return (messages.Count > 0) ? messages.Dequeue() : string.Empty;
	}
}
