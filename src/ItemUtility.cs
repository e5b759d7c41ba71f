/// <summary>
/// Item helpers for the interface: arrays of records, icon sprite names, a member's items as a
/// pick-up list and the bag filtered by kind.
/// </summary>
public static class ItemUtility
{
	/// <summary>Sprite names of the item icons, indexed by the item table's icon number.</summary>
	static readonly string[] ICON_NAME = new string[]
	{
		"",
		"_iconSword",
		"_iconStaff",
		"_iconArmor",
		"_iconShield",
		"_iconHelm",
		"_iconAccessory",
		"_iconHerb",
		"_iconKey",
		"_iconItem",
	};

	/// <summary>Icons of the item kinds (ITEMTYPE order).</summary>
	static readonly string[] TYPE_ICON_NAME = new string[]
	{
		"",
		"_iconSword",
		"_iconArmor",
		"_iconShield",
		"_iconHelm",
		"_iconAccessory",
		"_iconItem",
		"_iconKey",
	};

	const string EQUIP_ICON_NAME = "_iconEquip";

	/// <summary>An array of n new records.</summary>
	public static T[] DimCreate<T>(int n) where T : new()
	{
		T[] list = new T[n];
		for (int i = 0; i < n; i++) {
			list[i] = new T();
		}
		return list;
	}

	public static string GetIconNameByItemNo(short item_no)
	{
		int icon = itemdata.GetItemIconNo(item_no);
		return (0 <= icon && icon < ICON_NAME.Length) ? ICON_NAME[icon] : string.Empty;
	}

	public static string GetIconNameByItemType(ITEMTYPE type)
	{
		int i = (int)type;
		return (0 <= i && i < TYPE_ICON_NAME.Length) ? TYPE_ICON_NAME[i] : string.Empty;
	}

	/// <summary>The mark shown in place of the icon of an equipped item.</summary>
	public static string GetEquipIconName()
	{
		return EQUIP_ICON_NAME;
	}

	/// <summary>
	/// The items of the member at a party place (4 = the bag) as pick-up records, as many as
	/// items holds; returns how many were filled.
	/// </summary>
	public static int GetUserItemDataForPass(ref PICKUP_ITEMINFO[] items, int charIndex, int numPerPage)
	{
		CUserData user = dq_main.SaveData.UserData;
		int who = user.GetPartyOrder(charIndex);
		int max = (who == CPartyItemData.HUKURO_ID) ? CPartyItemData.HUKURO_ITEM_MAX : CPartyItemData.PERSON_ITEM_MAX;
		int num = 0;
		foreach (PICKUP_ITEMINFO info in items) {
			info.Init();
		}
		for (int pos = 0; pos < max && num < items.Length; pos++) {
			if (user.PartyItemData.GetItemListNo(who, pos) == 0) {
				continue;
			}
			user.GetPersonItemInfoPos(who, pos, items[num]);
			num++;
		}
		return num;
	}

	/// <summary>
	/// Fills dat with the bag's items whose kind is in types (null: all kinds); returns how many
	/// entries were filled.
	/// </summary>
	public static int HUKURO_SHIBORIKOMI_EXE(PARTYBAG_USER_ITEM_DATA[] dat, ITEMTYPE[] types)
	{
		USER_ITEM_DATA[] bag = dq_main.SaveData.UserData.PartyItemData.GetItemAdrHukuro();
		int num = 0;
		for (int i = 0; i < bag.Length && num < dat.Length; i++) {
			if (bag[i].item_no == 0 || bag[i].num <= 0) {
				continue;
			}
			if (types != null && System.Array.IndexOf(types, (ITEMTYPE)itemdata.GetItemType(bag[i].item_no)) < 0) {
				continue;
			}
			if (dat[num] == null) {
				dat[num] = new PARTYBAG_USER_ITEM_DATA();
			}
			dat[num].hukuroIdx = i;
			dat[num].item_no = bag[i].item_no;
			dat[num].num = bag[i].num;
			num++;
		}
		return num;
	}
}
