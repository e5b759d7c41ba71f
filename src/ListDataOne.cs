/// <summary>
/// One row of a paged list, as a list page (AbstractGetSetListPage) fills it from its source:
/// the row's number (an item, spell or destination), its kind, a value and the index it came from.
/// </summary>
public class ListDataOne
{
	/// <summary>Makes an empty row of a list's row class (ListPageData.Create fills the pages with it).</summary>
	public delegate ListDataOne CreateMethod();

	public int item_no;
	public int itemType;
	public int optValue;
	public int optIndex;

	/// <summary>An empty row: number 0, no index.</summary>
	public virtual void Init()
	{
		item_no = 0;
		itemType = 0;
		optValue = 0;
		optIndex = -1;
	}

	public virtual void DebugDump()
	{
		UIDebug.Log("ListDataOne:" + item_no + ":" + itemType + ":" + optValue + ":" + optIndex);
	}

	public static ListDataOne Create()
	{
		ListDataOne one = new ListDataOne();
		one.Init();
		return one;
	}
}
