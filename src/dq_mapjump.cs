/// <summary>
/// Moving between maps: the map the party is on, and whether the next map jump makes the forced
/// battle save.
/// </summary>
public static class dq_mapjump
{
	/// <summary>The jump to the next map saves for the forced battle that follows (a script turns it on).</summary>
	public static bool CompulsionBattleSave;

	/// <summary>The number of the map the party is on: the active scene's map, else the map of the save in play.</summary>
	public static int GetNowMapNo()
	{
		dqCScene scene = dq_main.GetActiveScene();
		int map_no = (scene != null) ? scene.GetNowMapNo() : -1;
		return (map_no >= 0) ? map_no : dq_main.SaveData.SaveMapNo;
	}
}
