/// <summary>
/// The status bits of a battle character (64 bits; the save keeps the same bits). The player-AI
/// formulas read the same values (CCalcStack.GetValueInfoStateID).
/// </summary>
[System.Flags]
public enum STATE_E : long
{
	STATE_DEATH			= 1L << 1,
	STATE_ASTRON		= 1L << 2,
	STATE_PARALYSIS		= 1L << 3,
	STATE_SLEEP			= 1L << 4,
	STATE_BIKILT		= 1L << 9,
	STATE_FUBAHA		= 1L << 10,
	STATE_ACCUMULATE	= 1L << 12,
	STATE_GUARD			= 1L << 13,
	STATE_MAHOTON		= 1L << 15,
	STATE_CONFUSE		= 1L << 18,
	STATE_SKIPTURN		= 1L << 19,
	STATE_POISON_HIGH	= 1L << 21,
	STATE_POISON		= 1L << 22,
	STATE_CHG_DEFENCE	= 1L << 23,
	STATE_CHG_AGILITY	= 1L << 24,
	STATE_KOORITSUKI	= 1L << 29,
}
