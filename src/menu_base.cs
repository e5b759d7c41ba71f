/// <summary>The old menu's base: the group of its drawn parts.</summary>
public static class menu_base
{
	static CMenuPartsGroupManager partsMan = new CMenuPartsGroupManager();

	public static CMenuPartsGroupManager GetMenuPartsMan()
	{
		return partsMan;
	}
}
