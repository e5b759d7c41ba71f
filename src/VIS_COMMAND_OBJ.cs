/// <summary>
/// One action of the round as the battle shows it: who acts (scene and unit), the action (and the
/// one chosen before it was changed), how it ended, and what it did to each target and back to the
/// actor (self-reactions). Like a C++ pointer, a reference converts to bool.
/// </summary>
public class VIS_COMMAND_OBJ : CppClass
{
	public const int TARGET_NUM = 16;
	public const int SELFREACTION_NUM = 4;

	/// <summary>The action's number in the round (its messages are keyed by it).</summary>
	public int unique_id;
	public int act_scene_id = -1;
	public int unit_id = -1;
	public BTL_CHARA_INFO p_chara_info;
	public ACTION_LIST_E action_tagid = ACTION_LIST_E.NULL;
	public ACTION_LIST_E action_tagid_org = ACTION_LIST_E.NULL;
	public BTL_END_STAT end_status = BTL_END_STAT.NONE;
	public THREATEN threaten = THREATEN.NONE;
	public int target_idnum;
	public BTL_ACTION_TARGETINFO[] target_info = mg_memory.NEW_TABLE<BTL_ACTION_TARGETINFO>(null, TARGET_NUM);
	public int selfreaction_num;
	public BTL_ACTION_TARGETINFO[] selfreaction_info = mg_memory.NEW_TABLE<BTL_ACTION_TARGETINFO>(null, SELFREACTION_NUM);

	public static implicit operator bool(VIS_COMMAND_OBJ obj)
	{
		return !ReferenceEquals(obj, null);
	}

	public void Clear()
	{
		unique_id = 0;
		act_scene_id = -1;
		unit_id = -1;
		p_chara_info = null;
		action_tagid = ACTION_LIST_E.NULL;
		action_tagid_org = ACTION_LIST_E.NULL;
		end_status = BTL_END_STAT.NONE;
		threaten = THREATEN.NONE;
		target_idnum = 0;
		for (int i = 0; i < TARGET_NUM; i++) {
			target_info[i].Clear();
		}
		selfreaction_num = 0;
		for (int i = 0; i < SELFREACTION_NUM; i++) {
			selfreaction_info[i].Clear();
		}
	}

	public void Copy(VIS_COMMAND_OBJ src)
	{
		unique_id = src.unique_id;
		act_scene_id = src.act_scene_id;
		unit_id = src.unit_id;
		p_chara_info = src.p_chara_info;
		action_tagid = src.action_tagid;
		action_tagid_org = src.action_tagid_org;
		end_status = src.end_status;
		threaten = src.threaten;
		target_idnum = src.target_idnum;
		for (int i = 0; i < TARGET_NUM; i++) {
			target_info[i].Copy(src.target_info[i]);
		}
		selfreaction_num = src.selfreaction_num;
		for (int i = 0; i < SELFREACTION_NUM; i++) {
			selfreaction_info[i].Copy(src.selfreaction_info[i]);
		}
	}
}
