/// <summary>
/// A remembered cursor of a list: the page and the row last chosen, for the list of id (a party
/// place) and type (the window). Reset forgets it (page and row 0, not set).
/// </summary>
public class CursorRecordData
{
	public int id;
	public int type;

	int page;
	int cursor;
	bool isSet;

	public CursorRecordData()
	{
		Reset();
	}

	public bool IsSet()
	{
		return isSet;
	}

	public void Set(int page, int cursor)
	{
		this.page = page;
		this.cursor = cursor;
		isSet = true;
	}

	public void SetPage(int page)
	{
		this.page = page;
		isSet = true;
	}

	public int GetPage()
	{
		return page;
	}

	public void SetCursor(int cursor)
	{
		this.cursor = cursor;
		isSet = true;
	}

	public int GetCursor()
	{
		return cursor;
	}

	public virtual void Reset()
	{
		page = 0;
		cursor = 0;
		isSet = false;
	}

	public virtual void Dump()
	{
		UIDebug.Log("CursorRecordData id:" + id + " type:" + type + " set:" + isSet + " page:" + page + " cursor:" + cursor);
	}
}
