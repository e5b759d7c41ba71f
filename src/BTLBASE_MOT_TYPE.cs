/// <summary>
/// The base motion a battle character returns to between actions.
/// </summary>
public enum BTLBASE_MOT_TYPE
{
	BTLBASE_MOT_STAND,
	BTLBASE_MOT_PINCH,
	BTLBASE_MOT_DEAD,
}
