/// <summary>
/// Steps of the item command's remove (fldcmd_item): waiting for the member's equipment model to
/// load, then waiting for the message to end.
/// </summary>
public enum FIELD_REMOVE_PROGRESS_ID
{
	FIELD_REMOVE_PROG_MESWAIT = 0,
	FIELD_REMOVE_PROG_LOADWAIT,
}
