/// <summary>
/// Item kinds of the item table: the five equipment kinds, then usable and key items.
/// </summary>
public enum ITEMTYPE
{
	ITEMTYPE_NONE	= 0,
	ITEMTYPE_WEP,
	ITEMTYPE_DRESS,
	ITEMTYPE_SHIELD,
	ITEMTYPE_HEAD,
	ITEMTYPE_ACCES,
	ITEMTYPE_ITEM,
	ITEMTYPE_IMPORTANT,

	// The bag filter uses NONE for "no kind chosen".
	NONE			= ITEMTYPE_NONE,
}
