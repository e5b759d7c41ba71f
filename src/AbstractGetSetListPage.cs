/// <summary>
/// Fills a paged list (ListPageData) from a source, shows one of its pages on a radio-button
/// panel and keeps a remembered cursor within the list. A subclass says how a row is read from
/// the source and how it is shown.
/// </summary>
public abstract class AbstractGetSetListPage
{
	/// <summary>The source's entry at an index of the list.</summary>
	public delegate object GetSourceData(int index);

	/// <summary>Told whether the page shown holds no row (sw true) or some.</summary>
	public delegate void SetBlankPage(bool sw, int pageNo);

	/// <summary>What CheckCursorPosition finds wrong with a remembered cursor.</summary>
	public const int CURSOR_OK = 0;
	public const int CURSOR_ERROR_PAGE = 1;		// the page is past the list
	public const int CURSOR_ERROR_INDEX = 2;	// the row is past the page
	public const int CURSOR_ERROR_NODATA = 3;	// the row holds no data

	/// <summary>The window whose text helpers the rows use (for tagged messages).</summary>
	public GUIWindow guiWindow;

	/// <summary>Reads source entry getDatIndex into a row (currentIndex is the row's place in the list).</summary>
	public abstract bool SetListDataOne(ListDataOne orginalDat, GetSourceData getDat, int getDatIndex, int currentIndex);

	/// <summary>Makes a row past the source's end.</summary>
	public abstract bool SetListDataNone(ListDataOne orginalDat);

	/// <summary>Shows row dataIndex of a page (null: no page) on button dataIndex of the panel.</summary>
	public abstract bool SetUIRadioButtonFromListDataOne(UIAreaItemPanelRadioButton setArea, ListItemTag listItemTag, ListPageOne dat, int dataIndex);

	/// <summary>Where the cursor starts on a list never opened: the first row of the first page.</summary>
	public virtual bool DecideInitialCursorPosition(ListPageData dat, CursorRecordData cursorDat)
	{
		if (dat.totalPageNum < 1) {
			return false;
		}
		cursorDat.Set(0, 0);
		return true;
	}

	/// <summary>Fills every row of the list: the first totalDataNum from the source, the others as none.</summary>
	public void SetListPageData(ListPageData dat, GetSourceData getDat, int totalDataNum)
	{
		dat.totalDataNum = totalDataNum;
		int index = 0;
		for (int page = 0; page < dat.totalPageNum; page++) {
			ListPageOne one = dat.GetPage(page);
			for (int i = 0; i < one.totalDataNum; i++, index++) {
				ListDataOne row = one.GetData(i);
				if (index >= totalDataNum || !SetListDataOne(row, getDat, index, index)) {
					SetListDataNone(row);
				}
			}
		}
	}

	/// <summary>How many rows of a page hold data.</summary>
	public static int GetPageDataNum(ListPageData dat, int pageNo)
	{
		if (dat == null || dat.GetPage(pageNo) == null) {
			return 0;
		}
		int num = dat.totalDataNum - pageNo * dat.numPerPage;
		if (num < 0) {
			return 0;
		}
		return (num > dat.numPerPage) ? dat.numPerPage : num;
	}

	/// <summary>
	/// Shows page pageNo on the panel, a row a button; true when the page holds no row (then
	/// blank is told so).
	/// </summary>
	public bool SetUIAreaItemPanelFromListPageData(UIAreaItemPanelRadioButton setArea, ListPageData dat, int pageNo, SetBlankPage blank = null)
	{
		ListPageOne page = (dat != null) ? dat.GetPage(pageNo) : null;
		if (setArea.listItemsOpt.Length != setArea.listItems.Length) {
			setArea.CreateListItemsOpt();
		}
		for (int i = 0; i < setArea.listItems.Length; i++) {
			ListItemTag tag = (setArea.listItems[i] != null) ? setArea.listItems[i].GetComponent<ListItemTag>() : null;
			SetUIRadioButtonFromListDataOne(setArea, tag, page, i);
		}
		bool noItem = GetPageDataNum(dat, pageNo) == 0;
		if (blank != null) {
			blank(noItem, pageNo);
		}
		return noItem;
	}

	/// <summary>CURSOR_OK when the remembered cursor is on a row with data, else what is wrong.</summary>
	public int CheckCursorPosition(ListPageData dat, CursorRecordData cursorDat)
	{
		int page = cursorDat.GetPage();
		if (page < 0 || dat.totalPageNum <= page) {
			return CURSOR_ERROR_PAGE;
		}
		int cursor = cursorDat.GetCursor();
		if (cursor < 0 || dat.numPerPage <= cursor) {
			return CURSOR_ERROR_INDEX;
		}
		if (GetPageDataNum(dat, page) <= cursor) {
			return CURSOR_ERROR_NODATA;
		}
		return CURSOR_OK;
	}

	/// <summary>
	/// Moves a wrong cursor to the nearest row with data (the last page, the last row); false when
	/// the list has none.
	/// </summary>
	public bool CorrectCursorPosition(int errorId, ListPageData dat, CursorRecordData cursorDat)
	{
		if (dat.totalDataNum <= 0 || dat.totalPageNum <= 0) {
			return false;
		}
		int page = cursorDat.GetPage();
		int cursor = cursorDat.GetCursor();
		if (errorId == CURSOR_ERROR_PAGE) {
			page = (page < 0) ? 0 : dat.totalPageNum - 1;
		}
		int num = GetPageDataNum(dat, page);
		if (num <= 0) {
			page = (dat.totalDataNum - 1) / dat.numPerPage;
			num = GetPageDataNum(dat, page);
		}
		if (cursor < 0) {
			cursor = 0;
		}
		if (cursor >= num) {
			cursor = num - 1;
		}
		cursorDat.Set(page, cursor);
		return true;
	}
}
