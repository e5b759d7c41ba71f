/// <summary>The element of an action (ACTION_DATA.magicSort); CheckMagicSortBit tests 1 &lt;&lt; sort.</summary>
public enum MAGIC_SORT
{
	NONE	= 0,
	FIRE	= 1,
	ICE		= 2,
}
