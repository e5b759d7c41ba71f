/// <summary>
/// A party member's tactic, which picks its flow in the player-AI data. COMMAND (the player gives
/// the orders) is last: the battle's tactic list leaves it out.
/// </summary>
public enum PLAYER_AI_TYPE
{
	ATTACK		= 0,
	BALANCE		= 1,
	LIFE		= 2,
	SAVE_MP		= 3,
	COMMAND		= 4,
}
