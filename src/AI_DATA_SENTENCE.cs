/// <summary>
/// The loops of the player-AI formulas: over the living party, the monsters, the actor or the
/// target. NONE (no loop open) is the lowest.
/// </summary>
public enum AI_DATA_SENTENCE
{
	NONE	= 0,
	PARTY	= 1,
	ENEMY	= 2,
	ACTOR	= 3,
	TARGET	= 4,
}
