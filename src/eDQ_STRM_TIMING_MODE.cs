/// <summary>
/// When streamed reads may run: the default timing, or the one used while going into and out of a
/// battle.
/// </summary>
public enum eDQ_STRM_TIMING_MODE
{
	DQ_STRM_TIMING_MODE_DEF,
	DQ_STRM_TIMING_BTLINOUT,
}
