/// <summary>The side of a battle character: the player's side (party and guests) or the monsters'.</summary>
public enum GROUP_ABSID
{
	PLAYER		= 0,
	PARTY_CHARA	= PLAYER,
	MONSTER		= 1,
}
