/// <summary>
/// Why a save is made: by the player (None) or automatically on a map change or an event.
/// </summary>
public enum eAutoSaveType
{
	None	= 0,
	MapJump,
	Event,
}
