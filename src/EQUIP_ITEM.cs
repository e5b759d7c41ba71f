/// <summary>
/// Equipment slots of a party member, in the order of the equip lists (weapon first).
/// </summary>
public enum EQUIP_ITEM
{
	EQUIP_ITEM_WEAPON	= 0,
	EQUIP_ITEM_DRESS,
	EQUIP_ITEM_SHIELD,
	EQUIP_ITEM_HAT,
	EQUIP_ITEM_ACCES,
	EQUIP_ITEM_MAX,
}
