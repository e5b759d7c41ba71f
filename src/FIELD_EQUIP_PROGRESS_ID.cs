/// <summary>
/// Steps of the item command's equip (fldcmd_item): waiting for the member's equipment model to
/// load, then waiting for the equip message to end.
/// </summary>
public enum FIELD_EQUIP_PROGRESS_ID
{
	FIELD_EQUIP_PROG_MESWAIT = 0,
	FIELD_EQUIP_PROG_EQUIPLOADWAIT,
}
