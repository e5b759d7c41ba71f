/// <summary>
/// Which counter the buy screens serve: a gold shop, or the casino's prize counter (the menu
/// mode DQ_CMD_CASINO_SHOP).
/// </summary>
public static class ShopUtility
{
	public static bool IsShopMode()
	{
		return dq_menu.menu_info.mode != DQ_CMD.DQ_CMD_CASINO_SHOP;
	}
}
