/// <summary>
/// The kinds of object a scene holds, as the scene's Set/Reset/IsActive calls name them.
/// </summary>
public enum SCNID
{
	CHARA,
	MAP,
	EFFECT,
}
