/// <summary>
/// The map's effects: the trees' swaying, paused while a battle runs.
/// </summary>
public static class dq_mapeffect
{
	static bool s_treePause;

	public static void PauseTreeAnime(bool pause)
	{
		s_treePause = pause;
	}

	public static bool IsPauseTreeAnime()
	{
		return s_treePause;
	}
}
