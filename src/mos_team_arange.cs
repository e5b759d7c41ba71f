// Plain stand-in for the drawing of the monsters that join the party's monster team after a battle: nothing is drawn.
/// <summary>
/// The monsters that ask to join the monster team after a battle.
/// </summary>
public static class mos_team_arange
{
	public static void DrawTeamJoinMonster(dqCScene scene)
	{
	}
}
