using System.Collections.Generic;

/// <summary>
/// The item collection of the battle record: which items of the item table the party has ever
/// obtained (CUserData's record of items got), by category. The categories are the list types
/// 0 all, 1 weapons, 2 armour, 3 shields, 4 helmets, 5 accessories, 6 items, 7 important items.
/// item_c_mode keeps the counts the item list shows and the list type and order chosen.
/// </summary>
public static class item_collection
{
	public const int LIST_TYPE_NUM = 8;

	/// <summary>The item kind of each list type (NONE for all kinds).</summary>
	static readonly ITEMTYPE[] LIST_TYPE_ITEMTYPE = new ITEMTYPE[LIST_TYPE_NUM]
	{
		ITEMTYPE.ITEMTYPE_NONE,
		ITEMTYPE.ITEMTYPE_WEP,
		ITEMTYPE.ITEMTYPE_DRESS,
		ITEMTYPE.ITEMTYPE_SHIELD,
		ITEMTYPE.ITEMTYPE_HEAD,
		ITEMTYPE.ITEMTYPE_ACCES,
		ITEMTYPE.ITEMTYPE_ITEM,
		ITEMTYPE.ITEMTYPE_IMPORTANT,
	};

	/// <summary>The state of the item list screen.</summary>
	public class ITEM_COLLECTION_MODE
	{
		/// <summary>Items obtained of each list type.</summary>
		public int[]			p_collected_num = new int[LIST_TYPE_NUM];
		/// <summary>Items of the table of each list type.</summary>
		public int[]			p_collected_total = new int[LIST_TYPE_NUM];
		/// <summary>True for a list type whose every item was obtained.</summary>
		public bool[]			p_colleted_complete = new bool[LIST_TYPE_NUM];
		public int				list_type;
		public C_LISTMENU.MSORT	m_sort = C_LISTMENU.MSORT.ID;
	}

	public static ITEM_COLLECTION_MODE item_c_mode = new ITEM_COLLECTION_MODE();

	/// <summary>
	/// The items obtained of list type type: their number is returned, total takes the number of
	/// items of the table of that type, and list (when given) takes their item numbers in the
	/// order sort.
	/// </summary>
	public static int get_collectred_list(int type, int[] list, ref int total, C_LISTMENU.MSORT sort)
	{
		CUserData userData = dq_main.SaveData.UserData;
		List<int> got = new List<int>();
		total = 0;
		for (int item_no = 1; item_no < itemdata.ITEM_NUM; item_no++) {
			itemdata.ITEM_INFO info = itemdata.GetItemInfo(item_no);
			if (info == null) {
				continue;
			}
			if (LIST_TYPE_ITEMTYPE[type] != ITEMTYPE.ITEMTYPE_NONE && info.type != LIST_TYPE_ITEMTYPE[type]) {
				continue;
			}
			total++;
			if (userData.GetBitGotItem(item_no)) {
				got.Add(item_no);
			}
		}
		if (sort == C_LISTMENU.MSORT.NAME) {
			got.Sort((int a, int b) => { return string.CompareOrdinal(GetName(a), GetName(b)); });
		}
		if (list != null) {
			for (int i = 0; i < got.Count && i < list.Length; i++) {
				list[i] = got[i];
			}
		}
		return got.Count;
	}

	static string GetName(int item_no)
	{
		string name = string.Empty;
		itemdata.GetItemNameString(item_no, ref name, 0);
		return name;
	}
}
