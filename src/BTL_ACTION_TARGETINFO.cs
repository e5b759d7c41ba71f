/// <summary>
/// What one action did to one target: who it was, how it reacted, the points it changed (damage or
/// healing, one entry per hit), the status bits it gained, and the flags the battle message is
/// chosen by. Like a C++ pointer, a reference converts to bool.
/// </summary>
public class BTL_ACTION_TARGETINFO : CppClass
{
	public const int CHNG_POINT_NUM = 8;

	/// <summary>The flags the message of a target's result is chosen by.</summary>
	public class MSG_INFO
	{
		public ACTION_EFFECT_E default_effect;
		public bool is_success;
		public bool hide_msg;
		public bool show_blank_msg;
		public bool is_state_overwrite;
		public bool is_state_already;
		public bool could_action = true;
		public bool is_effect_zero;
		public bool is_jibaku;
		public bool is_use_action_id_target;
		public bool is_use_only_default_effect;

		public void Copy(MSG_INFO src)
		{
			default_effect = src.default_effect;
			is_success = src.is_success;
			hide_msg = src.hide_msg;
			show_blank_msg = src.show_blank_msg;
			is_state_overwrite = src.is_state_overwrite;
			is_state_already = src.is_state_already;
			could_action = src.could_action;
			is_effect_zero = src.is_effect_zero;
			is_jibaku = src.is_jibaku;
			is_use_action_id_target = src.is_use_action_id_target;
			is_use_only_default_effect = src.is_use_only_default_effect;
		}
	}

	public short target_scene_id = -1;
	public int target_unit_id = -1;
	public BTL_CHARA_INFO p_chara_info;
	public BTL_DMG_REACT reaction;
	/// <summary>HP (or MP) each hit changed, positive amounts; chng_num of them are used.</summary>
	public int[] chng_point = new int[CHNG_POINT_NUM];
	public int chng_num;
	/// <summary>A value the reaction carries (the item stolen, the value a status changed by).</summary>
	public int add_point;
	public long add_status;
	public long result_status;
	public long react_status_before;
	public int react_status;
	public int cause_item_no;
	public bool is_alone;
	public bool is_wide_range;
	public int tame_level;
	public MSG_INFO msg_info = new MSG_INFO();

	public void Clear()
	{
		target_scene_id = -1;
		target_unit_id = -1;
		p_chara_info = null;
		reaction = 0;
		System.Array.Clear(chng_point, 0, chng_point.Length);
		chng_num = 0;
		add_point = 0;
		add_status = 0;
		result_status = 0;
		react_status_before = 0;
		react_status = 0;
		cause_item_no = 0;
		is_alone = false;
		is_wide_range = false;
		tame_level = 0;
		msg_info = new MSG_INFO();
	}

	public void Copy(BTL_ACTION_TARGETINFO src)
	{
		target_scene_id = src.target_scene_id;
		target_unit_id = src.target_unit_id;
		p_chara_info = src.p_chara_info;
		reaction = src.reaction;
		System.Array.Copy(src.chng_point, chng_point, CHNG_POINT_NUM);
		chng_num = src.chng_num;
		add_point = src.add_point;
		add_status = src.add_status;
		result_status = src.result_status;
		react_status_before = src.react_status_before;
		react_status = src.react_status;
		cause_item_no = src.cause_item_no;
		is_alone = src.is_alone;
		is_wide_range = src.is_wide_range;
		tame_level = src.tame_level;
		msg_info.Copy(src.msg_info);
	}

	/// <summary>Adds one hit's change (a full list keeps what it has).</summary>
	public void AddChngPoint(int point)
	{
		if (chng_num < CHNG_POINT_NUM) {
			chng_point[chng_num++] = point;
		}
	}

	/// <summary>The points all hits changed together.</summary>
	public int GetTotalChngPoint()
	{
		int total = 0;
		for (int i = 0; i < chng_num; i++) {
			total += chng_point[i];
		}
		return total;
	}
}
