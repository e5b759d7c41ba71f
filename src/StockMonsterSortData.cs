/// <summary>
/// One record of the stock sort table (bin_ext/mos_team_arrange_sort.bin): a monster and its
/// place in the name, id and group orders. A struct, so a profile holds its own copy.
/// </summary>
public struct StockMonsterSortData
{
	public int monsterId;
	public int sortByName;
	public int sortById;
	public int sortByGroup;
}
