/// <summary>
/// A villager's state as the village loads it: its talk radius and area circle height (in the
/// original's units of 20 field units), whether it stands behind a counter, how it talks and the action its script runs.
/// </summary>
public class CVillage_load_stateinfo
{
	/// <summary>How the villager talks: kind -1 none, 3 by itself.</summary>
	public class VILL_TALK_STAT
	{
		public int kind = -1;
	}

	/// <summary>The villager's script: the action it runs.</summary>
	public class VILL_SCRIPT
	{
		public int action;
	}

	public float autotalk_r;
	public float circle_h;
	/// <summary>1 when the villager is talked to across a counter.</summary>
	public int counter;
	public VILL_TALK_STAT VillTalkStat = new VILL_TALK_STAT();
	public VILL_SCRIPT script = new VILL_SCRIPT();

	public static explicit operator bool(CVillage_load_stateinfo info)
	{
		return !ReferenceEquals(info, null);
	}
}
