/// <summary>
/// Data holder for one team's summary, filled field by field by
/// TeamInfomation.GetMonsterTeamProfile.
/// </summary>
public class MonsterTeamProfile
{
    public int teamId;

    public string teamName;

    public string teamTitle;

    public string battleLoadRank;

    public string specialWeapon;

    public int numOfBattleTurn;

    public int numOfBattleCall;

    public int firstMonsterId;

    public int secondMonsterId;

    public int thirdMonsterId;
}
