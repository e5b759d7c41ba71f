/*
 * Holds the result of a counter action: the action id, HP and MP damage, MP healing and two
 * reflect flags.
 */
using System;

[Serializable]
public class CounterActionInfo
{
	public CounterActionInfo()
	{
		this.act_id = ACTION_LIST_E.NONE;
		this.dmg_pts = 0;
		this.mpdmg_pts = 0;
		this.reflect = false;
		this.mpheal_pts = 0;
		this.dmg_reflect = false;
	}

	public ACTION_LIST_E act_id;

	public bool reflect;

	public int dmg_pts;

	public int mpdmg_pts;

	public int mpheal_pts;

	public bool dmg_reflect;
}
