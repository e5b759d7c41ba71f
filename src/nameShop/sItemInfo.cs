/*
 * Caches display data for one item in static fields. The static constructor runs Init, which binds
 * to the saved party data. GetInfo refills every field only when the item changes or a reset is
 * forced. Party helpers use the cached item whenever their item_id is 0 or less, and after Term,
 * Init must run again before any helper that reads party data.
 */
namespace nameShop
{
	internal static class sItemInfo
	{
		static sItemInfo()
		{
			sItemInfo.Init();
		}

		public static bool IsEquip
		{
			get
			{
				return itemdata.IsEnableEquipItem(sItemInfo.itemId) != 0;
			}
		}

		public static int Attack
		{
			get
			{
				// The effect values are read by index: 0 is Attack, 1 is Defense, 2 is Speed and 3
				// is Iq.
				return sItemInfo.effectValue.value[0];
			}
		}

		public static int Defense
		{
			get
			{
				return sItemInfo.effectValue.value[1];
			}
		}

		public static int Speed
		{
			get
			{
				return sItemInfo.effectValue.value[2];
			}
		}

		public static int Iq
		{
			get
			{
				return sItemInfo.effectValue.value[3];
			}
		}

		public const byte NoEquip = 255;

		public static string itemName;

		public static string itemComment;

		public static int buyMoney;

		public static int sellMoney;

		public static int iconNo;

		public static string iconName;

		public static ITEMTYPE itemType;

		public static byte equipType;

		public static EQUIP_ITEM equipItem;

		public static bool IsImportant;

		public static bool IsValuable;

		public static bool IsCurse;

		public static ITEM_EFFECT_VALUE effectValue;

		public static USER_ITEM_DATA[] bagTbl;

		private static int itemId = -1;

		private static CPartyItemData pPartyItemData;

		private static CUserData pUserMan;

		public static void Init()
		{
			sItemInfo.pUserMan = dq_main.SaveData.UserData;
			sItemInfo.pPartyItemData = sItemInfo.pUserMan.PartyItemData;
			sItemInfo.itemId = -1;
			sItemInfo.bagTbl = sItemInfo.pPartyItemData.GetItemAdrHukuro();
		}

		public static void Term()
		{
			sItemInfo.pUserMan = null;
			sItemInfo.pPartyItemData = null;
			sItemInfo.itemId = -1;
			sItemInfo.bagTbl = null;
		}

		public static bool GetInfo(int item_id, bool is_reset = false)
		{
			bool result;
			// Calling again with the same item and no reset leaves the fields unchanged and
			// returns false.
			if (item_id == sItemInfo.itemId && !is_reset)
			{
				result = false;
			}
			else
			{
				sItemInfo.itemId = item_id;
				sItemInfo.itemName = MsgUtility.GetNameStringForItem(item_id);
				itemdata.GetItemCommentString(item_id, ref sItemInfo.itemComment, 0);
				sItemInfo.buyMoney = shop_cmd_func.GetItemShopBuyMoney(item_id);
				// The sell price is asked for as if one more unit were being sold, using the count
				// from the user data plus 1.
				sItemInfo.sellMoney = shop_cmd_func.GetItemShopSellMoney(item_id, sItemInfo.pUserMan.GetSellItemCount(item_id) + 1);
				sItemInfo.iconNo = itemdata.GetItemIconNo(item_id);
				sItemInfo.itemType = (ITEMTYPE)itemdata.GetItemType(item_id);
				sItemInfo.equipType = (byte)itemdata.GetWepEquipType(item_id);
				sItemInfo.IsImportant = (itemdata.IsCheckItemBit(item_id, 8) != 0);
				sItemInfo.IsValuable = (itemdata.IsCheckItemBit(item_id, 4) != 0);
				sItemInfo.IsCurse = (itemdata.IsCheckItemBit(item_id, 1) != 0);
				sItemInfo.iconName = ItemUtility.GetIconNameByItemNo((short)item_id);
				// Only equipment types map to a slot. Every other type, and any unknown one, gets
				// -1.
				switch (sItemInfo.itemType)
				{
				case ITEMTYPE.ITEMTYPE_NONE:
					sItemInfo.equipItem = (EQUIP_ITEM)(-1);
					break;
				case ITEMTYPE.ITEMTYPE_WEP:
					sItemInfo.equipItem = EQUIP_ITEM.EQUIP_ITEM_WEAPON;
					break;
				case ITEMTYPE.ITEMTYPE_DRESS:
					sItemInfo.equipItem = EQUIP_ITEM.EQUIP_ITEM_DRESS;
					break;
				case ITEMTYPE.ITEMTYPE_SHIELD:
					sItemInfo.equipItem = EQUIP_ITEM.EQUIP_ITEM_SHIELD;
					break;
				case ITEMTYPE.ITEMTYPE_HEAD:
					sItemInfo.equipItem = EQUIP_ITEM.EQUIP_ITEM_HAT;
					break;
				case ITEMTYPE.ITEMTYPE_ACCES:
					sItemInfo.equipItem = EQUIP_ITEM.EQUIP_ITEM_ACCES;
					break;
				case ITEMTYPE.ITEMTYPE_ITEM:
					sItemInfo.equipItem = (EQUIP_ITEM)(-1);
					break;
				case ITEMTYPE.ITEMTYPE_IMPORTANT:
					sItemInfo.equipItem = (EQUIP_ITEM)(-1);
					break;
				default:
					sItemInfo.equipItem = (EQUIP_ITEM)(-1);
					break;
				}
				sItemInfo.effectValue = itemdata.GetItemEffectiveValue(item_id);
				result = true;
			}
			return result;
		}

		public static int GetPartyItemNum(int cid, int item_id = 0)
		{
			if (item_id <= 0)
			{
				// An item_id of 0 or less falls back to the item last loaded by GetInfo.
				item_id = sItemInfo.itemId;
			}
			return sItemInfo.pPartyItemData.CountNumItemNo(cid, item_id);
		}

		public static bool CanPartyEquip(int cid, int item_id = 0)
		{
			return itemdata.CheckEquipItemChara((item_id <= 0) ? sItemInfo.itemId : item_id, cid) != 0;
		}

		public static bool IsPartyEquip(int cid, int item_id = 0)
		{
			bool result = false;
			if (item_id <= 0)
			{
				item_id = sItemInfo.itemId;
			}
			// The equipped list holds five entries, and the item counts as equipped when any of
			// them matches.
			int[] array = new int[5];
			sItemInfo.pPartyItemData.GetEquipItemNoList(cid, array);
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] == item_id)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		public static int GetPartyEquipItem(int cid, ITEMTYPE item_type)
		{
			int num;
			int[] array = new int[5];
			sItemInfo.pPartyItemData.GetEquipItemNoList(cid, array);
			// Types map to list indices: weapon 0, dress 1, shield 2, head 3 and accessory 4. Any
			// other type gives -1.
			switch (item_type)
			{
			case ITEMTYPE.ITEMTYPE_WEP:
				num = array[0];
				break;
			case ITEMTYPE.ITEMTYPE_DRESS:
				num = array[1];
				break;
			case ITEMTYPE.ITEMTYPE_SHIELD:
				num = array[2];
				break;
			case ITEMTYPE.ITEMTYPE_HEAD:
				num = array[3];
				break;
			case ITEMTYPE.ITEMTYPE_ACCES:
				num = array[4];
				break;
			default:
				num = -1;
				break;
			}
			return num;
		}

		public static bool CanPartyHave(int cid, int item_id, int add_num = 1)
		{
			bool result = false;
			// For cid 4 the answer is always true.
			if (cid == 4)
			{
				result = true;
			}
			else
			{
				// Otherwise the new total may be at most 12. For example, 11 held + 1 = 12 gives
				// true, while 11 + 2 = 13 gives false.
				result = (sItemInfo.pPartyItemData.CountNumChara(cid) + add_num <= 12);
			}
			return result;
		}

		public static int GetItemID()
		{
			return sItemInfo.itemId;
		}
	}
}
