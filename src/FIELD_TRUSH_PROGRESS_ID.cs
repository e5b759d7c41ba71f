/// <summary>
/// Steps of the item command's throw-away (fldcmd_item): the first yes/no, the second yes/no of a
/// valuable item, the curse sound of cursed equipment, and the result message held while the
/// member's model reloads.
/// </summary>
public enum FIELD_TRUSH_PROGRESS_ID
{
	TRUSH_PROG_YESNO_1 = 0,
	TRUSH_PROG_YESNO_URIGATAI,
	TRUSH_PROG_CURSE_ME_PLAYING,
	TRUSH_PROG_MESSAGE_MODEL_WAIT,
}
