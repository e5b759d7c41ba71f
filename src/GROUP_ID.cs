/// <summary>
/// The group of a battle character: the heroes, a guest NPC, and the monster groups from 2 up (at
/// most four, so every id is below 6).
/// </summary>
public enum GROUP_ID
{
	NONE	= -1,
	HEROES	= 0,
	NPC		= 1,
}
