/// <summary>
/// What a temporary object of a play sequence is: a model, a motion set on a character, or a
/// camera model.
/// </summary>
public enum BTL_TMP_OBJ_TYPE
{
	NONE,
	CHARA,
	MOT,
	CAM,
}
