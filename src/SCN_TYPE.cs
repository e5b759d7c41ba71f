/// <summary>
/// What a scene character slot holds: a model, an effect, or a camera-pass object that drives the
/// camera with its motion.
/// </summary>
public enum SCN_TYPE
{
	NONE,
	CHARA,
	EFFECT,
	CAMERA_PASS,
}
