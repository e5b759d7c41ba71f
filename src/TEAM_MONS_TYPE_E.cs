/// <summary>Which side a monster team's member fights on: the party's team, or a team met as an enemy.</summary>
public enum TEAM_MONS_TYPE_E
{
	TEAM_MONS_TYPE_FRIEND = 0,
	TEAM_MONS_TYPE_ENEMY,
}
