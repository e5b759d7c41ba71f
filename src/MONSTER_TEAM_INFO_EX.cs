/// <summary>
/// A monster's extra parameters as a team member: how many actions it adds to its team's round
/// (a fraction, e.g. 0.5; CMonsterTech.GetRoundCount adds the members' values and rounds up).
/// </summary>
public class MONSTER_TEAM_INFO_EX : CppClass
{
	public	int		unique_id;	// モンスターユニークＩＤ.
	public	float	turn;		// 行動回数.

	public MONSTER_TEAM_INFO_EX()
	{
	}

	/*
	 *	ロード (8 bytes: i32 unique_id, f32 turn).
	 */
	public void Load( ref BytePtr rawData )
	{
		unique_id	= rawData.GetInt32();
		turn		= rawData.GetFloat();
	}

	public float GetTurn()
	{
		return turn;
	}
}
