public enum eNaviKind
{
	DOOR = 0,
	TARU,
	TSUBO,
	/// <summary>
	/// The hex notes give the ordinal that every third or fourth member reaches, so reordering or
	/// inserting shifts them.
	/// </summary>
	JYORO,		/* 0x03 */
	TAKARA,
	LADDER_B,
	LADDER_T,	/* 0x06 */
	TANSU,
	FUDA,		/* 0x08 */
	NPC,
	NAGE,
	JNAGE,
	PUSH,		/* 0x0c */
	TOPOEXTRA,
	DEBUG,		/* 0x0e */
} ;

/// <summary>
/// Which kind of map object owns the hint; NPC and PUSH also appear in eNaviKind with different
/// values.
/// </summary>
public enum eNaviObj
{
	MAPEVENT = 0,
	MAPPARTS,
	NPC,		/* 0x02 */
	SHOP,
	PUSH,		/* 0x04 */
} ;

public enum eNaviStatus
{
	NONE = 0,
	BALLOON,
	NAVI,		/* 0x02 */
} ;

public enum eNaviType
{
	BALLOON = 0,
	NAVI,		/* 0x01 */
} ;
