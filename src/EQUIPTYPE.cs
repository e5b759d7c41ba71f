/// <summary>Weapon kinds, numbered as the item table's weapon-kind column (0 is bare hands).</summary>
public enum EQUIPTYPE
{
	WTYPE_NONE		= 0,
	WTYPE_SWORD		= 1,
	WTYPE_STAFF		= 2,
	WTYPE_KNOCK		= 3,
	WTYPE_TOMAHOKE	= 4,
	WTYPE_SHOWTSW	= 5,
	WTYPE_RAYPIA	= 6,
	WTYPE_SICKLE	= 7,
	WTYPE_WHIPE		= 8,
	WTYPE_BOWGAN	= 9,
	WTYPE_BOW_BIG	= 10,
	WTYPE_BOW_SMALL	= 11,
}
