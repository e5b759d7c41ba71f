/// <summary>
/// What the battle loop steps: the normal battle, or the RAPUSAN scene, which steps nothing.
/// </summary>
public enum BTL_MODE
{
	NORMAL,
	RAPUSAN,
}
