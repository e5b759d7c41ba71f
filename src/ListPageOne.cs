/// <summary>One page of a paged list: a fixed number of rows (empty rows stay Init'ed).</summary>
public class ListPageOne
{
	ListDataOne[] data;

	public ListPageOne(int numPerPage, ListDataOne.CreateMethod create)
	{
		data = new ListDataOne[numPerPage];
		for (int i = 0; i < numPerPage; i++) {
			data[i] = create();
		}
	}

	/// <summary>The rows of the page (its size, filled or not).</summary>
	public int totalDataNum
	{
		get { return data.Length; }
	}

	/// <summary>The row at index; null outside the page.</summary>
	public ListDataOne GetData(int index)
	{
		if (index < 0 || data.Length <= index) {
			return null;
		}
		return data[index];
	}
}
