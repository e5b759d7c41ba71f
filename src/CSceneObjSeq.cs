/// <summary>
/// An object sequence of a map (a map object's animation that events play), found by its number
/// in the event (ScriptExtFunctionCode.GetObjSeq).
/// </summary>
public class CSceneObjSeq
{
	public int id;
	public string name = string.Empty;
}
