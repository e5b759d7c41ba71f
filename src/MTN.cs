/// <summary>
/// Motion play flags: PLAY starts the motion; NO_INT keeps it from being interrupted and NO_LOOP
/// plays it once.
/// </summary>
[System.Flags]
public enum MTN
{
	PLAY	= ( 1<<0 ),		// 再生.
	NO_INT	= ( 1<<1 ),		// 割り込みなし.
	NO_LOOP	= ( 1<<2 ),		// ループなし.
}
