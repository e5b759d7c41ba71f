/// <summary>Settings shared by the message controls.</summary>
public static class MessageControlDefs
{
	/// <summary>How a page comes up: a character at a time, or whole at once.</summary>
	public enum DrawType
	{
		Normal,
		Immediate,
	}
}
