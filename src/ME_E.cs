/// <summary>
/// What the field menu ends with (dq_menu's menu driver): go on where the game was (ME_STAY), go
/// back to the title (ME_TITLE), or one of the events the item commands start.
/// </summary>
public enum ME_E
{
	ME_NONE						= 0,
	ME_UNUSED_1					= 1,
	ME_STAY						= 2,
	ME_AKANE					= 3,
	ME_FLD_CMD_YAMABIKO_HUE		= 4,
	ME_HUKURO_TO_BUSS			= 5,
	ME_TOSENSEN					= 6,
	ME_SENSEN_MAP				= 7,
	ME_TOUKASAN					= 8,
	ME_TITLE					= 22,
}
