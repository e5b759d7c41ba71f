/// <summary>
/// Draw attributes of a model frame: shown, hidden, or drawn with the special (mirror) material.
/// </summary>
public enum MGDRAW_ATTR
{
	ATTR_SHOW,
	ATTR_NO_DRAW,
	ATTR_SPEC,
}
