/// <summary>The tactics as the menus number them (from 1, in PLAYER_AI_TYPE's order).</summary>
public enum BattleTactics
{
	ATTACK		= 1,
	BALANCE		= 2,
	LIFE		= 3,
	SAVE_MP		= 4,
	COMMAND		= 5,
}
