/// <summary>
/// A list cut into pages of numPerPage rows; totalDataNum is how many rows hold data (the rest
/// of the last page is empty).
/// </summary>
public class ListPageData
{
	ListPageOne[] pages;
	int perPage;

	/// <summary>How many rows hold data (set when a list page fills it).</summary>
	public int totalDataNum;

	public static ListPageData Create(int pageNum, int numPerPage, ListDataOne.CreateMethod create)
	{
		ListPageData dat = new ListPageData();
		dat.perPage = numPerPage;
		dat.pages = new ListPageOne[pageNum];
		for (int i = 0; i < pageNum; i++) {
			dat.pages[i] = new ListPageOne(numPerPage, create);
		}
		return dat;
	}

	public int totalPageNum
	{
		get { return pages.Length; }
	}

	public int numPerPage
	{
		get { return perPage; }
	}

	/// <summary>The page; null outside the list.</summary>
	public ListPageOne GetPage(int page)
	{
		if (page < 0 || pages.Length <= page) {
			return null;
		}
		return pages[page];
	}
}
