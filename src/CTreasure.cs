/// <summary>A treasure box of the field: which map part it is and whether it has been opened.</summary>
public class CTreasure
{
	public enum STATUS
	{
		STATUS_CLOSEBOX = 0,
		STATUS_OPENBOX,
	}

	public int parts_id;
	public STATUS status = STATUS.STATUS_CLOSEBOX;
}
