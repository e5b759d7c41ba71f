/// <summary>
/// Settings of the game's item lists.
/// </summary>
public class C_LISTMENU
{
	/// <summary>The order of a list: by item number, or by item name.</summary>
	public enum MSORT
	{
		ID = 0,
		NAME,
		NUM,
	}
}
