using System.Collections.Generic;

/// <summary>
/// Shop prices: the buy price of the item table, and the sell price of the item table lowered by
/// how many of that item the party has sold before, by the rates of Data/item/sell_rate.txt
/// (tab-separated: from the nth sale on, percent of the sell price).
/// </summary>
public static class shop_cmd_func
{
	const string RATE_FILE = "item/sell_rate.txt";

	static List<int[]> _sellRate;

	static List<int[]> SellRate
	{
		get {
			if (_sellRate == null) {
				_sellRate = new List<int[]>();
				FileBytePtr buff = null;
				int size;
				if (@file.LoadFile2(RATE_FILE, ref buff, out size)) {
					foreach (string raw in buff.GetFileString(size).Split('\n')) {
						string line = raw.TrimEnd('\r');
						if (line.Length == 0 || line[0] == '#') {
							continue;
						}
						string[] col = line.Split('\t');
						_sellRate.Add(new int[] { int.Parse(col[0]), int.Parse(col[1]) });
					}
				} else {
					Debug.LogError("shop_cmd_func: no sell rate table " + RATE_FILE);
				}
			}
			return _sellRate;
		}
	}

	public static int GetItemShopBuyMoney(int item_no)
	{
		return itemdata.GetItemPrice(item_no);
	}

	/// <summary>The price the nth sale (counting from 1) of an item fetches.</summary>
	public static int GetItemShopSellMoney(int item_no, int count)
	{
		int percent = 100;
		foreach (int[] rate in SellRate) {
			if (count >= rate[0]) {
				percent = rate[1];
			}
		}
		return itemdata.GetItemSellPrice(item_no) * percent / 100;
	}
}
