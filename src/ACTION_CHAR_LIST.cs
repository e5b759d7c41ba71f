/// <summary>
/// A node of a round's action queue. The head node is a sentinel without a character; the queue
/// ends at a null nextQueue or a node whose priorityQueue is END. mark tells the player AI that the
/// character may be aimed at (dq_player_ai's turn setup marks every character present).
/// </summary>
public class ACTION_CHAR_LIST : CppClass
{
	public const int END = 65535;

	public BTL_CHARA_INFO		pCharInfo;
	public ACTION_CHAR_LIST		nextQueue;
	public int					priorityQueue;
	public bool					mark;

	public static implicit operator bool(ACTION_CHAR_LIST node)
	{
		return node != null;
	}
}
