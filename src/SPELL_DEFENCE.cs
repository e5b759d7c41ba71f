/// <summary>
/// The resistances of a battle character, 25 in all (the player-AI formulas read them as ids 251 to
/// 275). Each holds a level from 0 (none) to 3 (immune); a monster's come packed four to a byte in
/// BTL_MONSTER_PARAM.aSpellDefence.
/// </summary>
public enum SPELL_DEFENCE
{
	ZAKI		= 0,
	PARALYSIS	= 1,
	POISON		= 2,
	SKIPTURN	= 3,
	MEDAPANI	= 4,
	RARIHO		= 5,
	RUKANI		= 6,
	MAHOTON		= 7,
	MAHOTORA	= 8,
	NUM			= 25,
}
