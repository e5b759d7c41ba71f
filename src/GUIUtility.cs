namespace UnityEngine
{
	/// <summary>
	/// The name the interface files use under "using UnityEngine;" for the game's GUIUtility3 (the
	/// engine stand-in has no GUIUtility of its own).
	/// </summary>
	public class GUIUtility : GUIUtility3
	{
	}
}
