/// <summary>
/// The battle motions of a unit, looked up by btl_ext_func.GetBtlMotName.
/// </summary>
public enum BTL_MOT_NAME
{
	STAND,
	DAMAGE,
	DEAD,
	LAUGH,
	DANCE,
	DOWN,
	DOWN2,
	MAX,
}
