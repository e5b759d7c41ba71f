/// <summary>
/// The description texts of the shop, prize counter, spell and item record windows. Each is made in
/// the message of the window's label (AddLabel): the item's comment or the action's description,
/// and for a purchase a common message that adds the price, the count or the equip state.
/// </summary>
public static class DescriptionMsg
{
	// Common messages: <string0> is the comment; <value0>, <value1> and <string1> as noted.
	const int MSG_BUY_PASS						= 65100;	// <value0> gold
	const int MSG_BUY_PASS_EQUIP				= 65101;	// <value0> gold, <string1> the member
	const int MSG_BUY_PASS_CAN_EQUIP			= 65102;	// <value0> gold, <string1> the member
	const int MSG_BUY_PASS_CAN_NOT_EQUIP		= 65103;	// <value0> gold
	const int MSG_CASINO_SHOP_PASS				= 65104;	// <value0> coins
	const int MSG_CASINO_SHOP_PASS_EQUIP		= 65105;	// <value0> coins, <string1> the member
	const int MSG_CASINO_SHOP_PASS_CAN_EQUIP	= 65106;	// <value0> coins, <string1> the member
	const int MSG_CASINO_SHOP_PASS_CAN_NOT_EQUIP= 65107;	// <value0> coins
	const int MSG_PRECIOUS_BUY					= 65108;	// <value0> items for <value1> gold
	const int MSG_PRECIOUS_CASINO_SHOP			= 65109;	// <value0> items for <value1> coins
	const int MSG_SPELL_MP_NOT_ENOUGH			= 65110;	// <string1> the caster

	/// <summary>Gives the label a new message for a description and returns it.</summary>
	public static CMessage AddLabel(UILabel label)
	{
		return LabelMsgDic.AddLabel(label);
	}

	/// <summary>Equipment in the shop's list: its comment.</summary>
	public static void ItemBuy(CMessage msg, short item_no)
	{
		msg.MakeMesWin(GetItemComment(item_no));
	}

	/// <summary>An item in the shop's list: its comment.</summary>
	public static void ItemPreciousBuy(CMessage msg, short item_no)
	{
		msg.MakeMesWin(GetItemComment(item_no));
	}

	/// <summary>Items being bought: the comment, the count and the price.</summary>
	public static void ItemPreciousBuy(CMessage msg, short item_no, int num, int money)
	{
		MakeCountMes(msg, item_no, num, money, MSG_PRECIOUS_BUY);
	}

	public static void ItemPreciousCasinoShop(CMessage msg, short item_no, int num, int money)
	{
		MakeCountMes(msg, item_no, num, money, MSG_PRECIOUS_CASINO_SHOP);
	}

	/// <summary>Equipment bought into the bag: the comment and the price.</summary>
	public static void ItemBuyPass(CMessage msg, short item_no, int money)
	{
		MakePassMes(msg, item_no, money, MSG_BUY_PASS);
	}

	/// <summary>Equipment bought for a member who wears one already.</summary>
	public static void ItemBuyPassEquip(CMessage msg, short item_no, int money, int unit_id)
	{
		msg.SetStr(1, dq_main.SaveData.UserData.GetName(unit_id));
		MakePassMes(msg, item_no, money, MSG_BUY_PASS_EQUIP);
	}

	/// <summary>Equipment bought for a member who can equip it.</summary>
	public static void ItemBuyPassCanEquip(CMessage msg, short item_no, int money, int unit_id)
	{
		msg.SetStr(1, dq_main.SaveData.UserData.GetName(unit_id));
		MakePassMes(msg, item_no, money, MSG_BUY_PASS_CAN_EQUIP);
	}

	/// <summary>Equipment bought for a member who cannot equip it.</summary>
	public static void ItemBuyPassCanNotEquip(CMessage msg, short item_no, int money)
	{
		MakePassMes(msg, item_no, money, MSG_BUY_PASS_CAN_NOT_EQUIP);
	}

	public static void ItemCasinoShopPass(CMessage msg, short item_no, int money)
	{
		MakePassMes(msg, item_no, money, MSG_CASINO_SHOP_PASS);
	}

	public static void ItemCasinoShopPassEquip(CMessage msg, short item_no, int money, int unit_id)
	{
		msg.SetStr(1, dq_main.SaveData.UserData.GetName(unit_id));
		MakePassMes(msg, item_no, money, MSG_CASINO_SHOP_PASS_EQUIP);
	}

	public static void ItemCasinoShopPassCanEquip(CMessage msg, short item_no, int money, int unit_id)
	{
		msg.SetStr(1, dq_main.SaveData.UserData.GetName(unit_id));
		MakePassMes(msg, item_no, money, MSG_CASINO_SHOP_PASS_CAN_EQUIP);
	}

	public static void ItemCasinoShopPassCanNotEquip(CMessage msg, short item_no, int money)
	{
		MakePassMes(msg, item_no, money, MSG_CASINO_SHOP_PASS_CAN_NOT_EQUIP);
	}

	/// <summary>A spell the caster can cast: its description.</summary>
	public static void Spell(CMessage msg, ACTION_LIST_E action_id, int unit_id)
	{
		msg.MakeMesWin(MessageManager.GetActionDescMsg(action_id));
	}

	/// <summary>A spell the caster has too little MP for: its description and the caster's shortage.</summary>
	public static void SpellMpNotEnough(CMessage msg, ACTION_LIST_E action_id, int unit_id)
	{
		msg.SetStr(0, MessageManager.GetActionDescMsg(action_id));
		msg.SetStr(1, dq_main.SaveData.UserData.GetName(unit_id));
		msg.MakeMesWin(MSG_SPELL_MP_NOT_ENOUGH);
	}

	/// <summary>Equipment of the item record: its comment.</summary>
	public static void CollectItemList(CMessage msg, short item_no)
	{
		msg.MakeMesWin(GetItemComment(item_no));
	}

	/// <summary>An item of the item record: its comment.</summary>
	public static void CollectItemListPrecious(CMessage msg, short item_no)
	{
		msg.MakeMesWin(GetItemComment(item_no));
	}

	static string GetItemComment(short item_no)
	{
		string comment = string.Empty;
		itemdata.GetItemCommentString(item_no, ref comment, 1);
		return comment.Trim('\0');
	}

	static void MakeCountMes(CMessage msg, short item_no, int num, int money, int msgNo)
	{
		msg.SetStr(0, GetItemComment(item_no));
		msg.SetValue(0, num, 0);
		msg.SetValue(1, money, 0);
		msg.MakeMesWin(msgNo);
	}

	static void MakePassMes(CMessage msg, short item_no, int money, int msgNo)
	{
		msg.SetStr(0, GetItemComment(item_no));
		msg.SetValue(0, money, 0);
		msg.MakeMesWin(msgNo);
	}
}
