using System.Collections.Generic;

/// <summary>
/// The shop tables, read once from Data/shop/shopdata.txt (tab-separated, '#' starts a comment
/// line): "shop id item..." (the goods of a shop, up to ten), "casino id item coins..." (the
/// prizes of a prize counter and their coin price, up to eight pairs) and "inn id gold" (the
/// price of an inn for one member). shop_menu_info is the shop the party is at.
/// </summary>
public static class dq_shop
{
	const string FILE_NAME = "shop/shopdata.txt";

	/// <summary>
	/// The shop, inn or counter the party is at and how it greets: the event that opens it sets
	/// this. Its message block starts at mes_offset; people other than 0 picks the evening
	/// greeting; now_mode 52 and above is the two-player inn.
	/// </summary>
	public class SHOP_MENU_INFO
	{
		public int	id;
		public int	mes_offset;
		public int	now_mode;
		public int	people;
	}

	/// <summary>
	/// No event of this code sets it, so it stays at shop (and inn) 1 with the shop messages at
	/// 14000.
	/// </summary>
	public static SHOP_MENU_INFO shop_menu_info = new SHOP_MENU_INFO { id = 1, mes_offset = 14000 };

	/// <summary>The goods of one shop; a place past the list holds item 0 (none).</summary>
	public class SHOP_LIST_DATA
	{
		public List<int>	items = new List<int>();

		public int GetItem( int index )
		{
			return ( index < items.Count ) ? items[index] : 0;
		}
	}

	/// <summary>One prize of a prize counter and its price in coins.</summary>
	public class CASINO_GOODLIST
	{
		public int	ItemNo;
		public int	CoinNum;
	}

	/// <summary>The prizes of one counter; a place past the list is no prize (item 0, 0 coins).</summary>
	public class CASINO_SHOPLIST
	{
		public List<CASINO_GOODLIST>	goods = new List<CASINO_GOODLIST>();

		public CASINO_GOODLIST GetData( int index )
		{
			return ( index < goods.Count ) ? goods[index] : new CASINO_GOODLIST();
		}
	}

	/// <summary>One inn: its price for one member.</summary>
	public class INN_DATA
	{
		public int	gold;

		public int GetGold()
		{
			return gold;
		}
	}

	static Dictionary<int, SHOP_LIST_DATA>	_shopList;
	static Dictionary<int, CASINO_SHOPLIST>	_casinoList;
	static Dictionary<int, INN_DATA>		_innList;

	static void Load()
	{
		_shopList = new Dictionary<int, SHOP_LIST_DATA>();
		_casinoList = new Dictionary<int, CASINO_SHOPLIST>();
		_innList = new Dictionary<int, INN_DATA>();
		FileBytePtr buff = null;
		int size;
		if (!@file.LoadFile2(FILE_NAME, ref buff, out size)) {
			Debug.LogError("dq_shop: no shop table " + FILE_NAME);
			return;
		}
		foreach (string raw in buff.GetFileString(size).Split('\n')) {
			string line = raw.TrimEnd('\r');
			if (line.Length == 0 || line[0] == '#') {
				continue;
			}
			string[] col = line.Split('\t');
			int id = int.Parse(col[1]);
			switch (col[0]) {
			case "shop": {
				SHOP_LIST_DATA shop = new SHOP_LIST_DATA();
				for (int i = 2; i < col.Length; i++) {
					shop.items.Add(int.Parse(col[i]));
				}
				_shopList[id] = shop;
				break;
			}
			case "casino": {
				CASINO_SHOPLIST casino = new CASINO_SHOPLIST();
				for (int i = 2; i + 1 < col.Length; i += 2) {
					casino.goods.Add(new CASINO_GOODLIST { ItemNo = int.Parse(col[i]), CoinNum = int.Parse(col[i + 1]) });
				}
				_casinoList[id] = casino;
				break;
			}
			case "inn":
				_innList[id] = new INN_DATA { gold = int.Parse(col[2]) };
				break;
			}
		}
	}

	static T Find<T>( Dictionary<int, T> table, int id, string kind ) where T : new()
	{
		T data;
		if (!table.TryGetValue(id, out data)) {
			Debug.LogError("dq_shop: no " + kind + " " + id);
			data = new T();
		}
		return data;
	}

	public static SHOP_LIST_DATA GetShopDataList( int shop_id )
	{
		if (_shopList == null) {
			Load();
		}
		return Find(_shopList, shop_id, "shop");
	}

	public static CASINO_SHOPLIST GetCasinoShopData( int shop_id )
	{
		if (_casinoList == null) {
			Load();
		}
		return Find(_casinoList, shop_id, "prize counter");
	}

	public static INN_DATA GetInnData( int inn_id )
	{
		if (_innList == null) {
			Load();
		}
		return Find(_innList, inn_id, "inn");
	}
}
