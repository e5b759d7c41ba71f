/// <summary>
/// Load state of a temporary object of a play sequence.
/// </summary>
public enum BPS_LOAD_STAT
{
	NONE,
	NOWLOAD,
	END,
}
