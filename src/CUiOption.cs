/// <summary>
/// Interface options of a save: the message speed (0 fast, 1 normal, 2 slow) and whether menus
/// reopen at the last cursor position.
/// </summary>
[System.Serializable]
public class CUiOption
{
	public int	message_speed;
	public bool	cursor_memory;

	public void Initialize()
	{
		message_speed = 1;
		cursor_memory = true;
	}

	public void CopyTo(CUiOption other)
	{
		other.message_speed = message_speed;
		other.cursor_memory = cursor_memory;
	}
}
