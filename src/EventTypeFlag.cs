/// <summary>
/// What a map event (a function point's event data) is, as bits: the bottom or the top of a
/// ladder.
/// </summary>
[System.Flags]
public enum EventTypeFlag
{
	EV_NONE = 0,
	EV_LADDER_B = 1 << 0,
	EV_LADDER_T = 1 << 1,
}
