using UnityEngine;

/// <summary>What the skill-point windows share: the color of a skill that cannot be used.</summary>
public static class SkillDivideUpCommon
{
	public static readonly Color invalidSkillColor = NGUIGlobalSetting.COLOR_INVALID_USE;

	/// <summary>Common message of a skill line's new level (string0 member, string1 line, value0 level, string2 the action taught).</summary>
	const int MSG_SKILL_UP = 61328;

	/// <summary>The level a member (party place) reaches in a skill line with points.</summary>
	public static int GetSkillLevel(int partyOrder, SKILL_INDEX_ID skillId, int points)
	{
		int next = 0;
		return player_grow.GetNowSkillLevel(GUIUtility3.GetUnitIDByOrder(partyOrder), (int)skillId, points, ref next);
	}

	/// <summary>
	/// Each member's split as the save holds it: a record a party place (an empty place keeps an
	/// empty record), its five lines' names, skills, points and levels, and the points left.
	/// </summary>
	public static void InitSkillRecord(SkillRecord[] records)
	{
		for (int order = 0; order < records.Length; order++) {
			SkillRecord record = records[order];
			if (!GUIUtility3.IsPlayerIndex(order)) {
				continue;
			}
			for (int kind = 0; kind < record.records.Length; kind++) {
				SkillKindRecord one = record.records[kind];
				one.name = MsgUtility.GetSkillKindName(order, kind);
				one.skillId = SkillUtility.GetSkillIndexID(order, kind);
				one.beforePoint = SkillUtility.GetSkillKindCurrentPoint(order, kind);
				one.afterPoint = one.beforePoint;
				one.originalPoint = one.beforePoint;
				one.isMax = SkillUtility.IsSkillKindMax(order, kind);
				one.beforeSkillLv = GetSkillLevel(order, one.skillId, one.beforePoint);
			}
			record.beforeSkillPoint = SkillUtility.GetRemainSkillPointByOrder(order);
			record.afterSkillPoint = record.beforeSkillPoint;
			record.originalSkillPoint = record.beforeSkillPoint;
		}
	}

	/// <summary>True when the points spread raise the line's level.</summary>
	public static bool IsSkillUp(int partyOrder, SkillKindRecord record, int kind)
	{
		return GetSkillLevel(partyOrder, record.skillId, record.afterPoint) > record.beforeSkillLv;
	}

	/// <summary>
	/// The actions the line teaches between its points before and after into list from index
	/// offset; returns how many.
	/// </summary>
	public static int GetSkillUpInfo(int partyOrder, SkillKindRecord record, int offset, ref ACTION_LIST_E[] list)
	{
		int unit_id = GUIUtility3.GetUnitIDByOrder(partyOrder);
		LEARN_SKILL_INFO[] rows = new LEARN_SKILL_INFO[list.Length];
		int num = player_grow.GetLearningSkill(unit_id, (int)record.skillId, record.afterPoint, 0, rows, 2, true);
		int count = 0;
		for (int i = 0; i < num && offset + count < list.Length; i++) {
			if (rows[i].need > record.beforePoint) {
				list[offset + count] = (ACTION_LIST_E)rows[i].action_id;
				count++;
			}
		}
		return count;
	}

	/// <summary>The line's points as spread go into the save.</summary>
	public static void UpdateSkillSystem(int partyOrder, SkillKindRecord record, int kind)
	{
		SkillUtility.SetSkillKindCurrentPoint(partyOrder, kind, record.afterPoint);
	}

	/// <summary>The points left after the split go into the save.</summary>
	public static void SetSkillPoint(int partyOrder, SkillRecord record)
	{
		SkillUtility.SetRemainSkillPointByOrder(partyOrder, record.afterSkillPoint);
	}

	/// <summary>The split becomes the state to start from (before and original take the after values).</summary>
	public static void CommitSkillRecord(SkillRecord[] records)
	{
		foreach (SkillRecord record in records) {
			if (record == null) {
				continue;
			}
			foreach (SkillKindRecord one in record.records) {
				one.beforePoint = one.afterPoint;
				one.originalPoint = one.afterPoint;
			}
			record.beforeSkillPoint = record.afterSkillPoint;
			record.originalSkillPoint = record.afterSkillPoint;
		}
	}

	/// <summary>
	/// The lines of the level-up message: for each line whose level rose, each new level and the
	/// action it teaches (a level is one row of the line's teachings, by the points they need).
	/// </summary>
	public static MessageBuffer GetSkillUpMessage(int partyOrder, SkillRecord record)
	{
		MessageBuffer buffer = new MessageBuffer();
		int unit_id = GUIUtility3.GetUnitIDByOrder(partyOrder);
		string member = dq_main.SaveData.UserData.GetName(unit_id);
		for (int kind = 0; kind < record.records.Length; kind++) {
			SkillKindRecord one = record.records[kind];
			int after = GetSkillLevel(partyOrder, one.skillId, one.afterPoint);
			if (after <= one.beforeSkillLv) {
				continue;
			}
			LEARN_SKILL_INFO[] rows = new LEARN_SKILL_INFO[after];
			player_grow.GetLearningSkill(unit_id, (int)one.skillId, one.afterPoint, 0, rows, 0, true);
			for (int lv = one.beforeSkillLv + 1; lv <= after; lv++) {
				string line = MakeSkillUpLine(member, one.name, lv, MsgUtility.GetActionName((ACTION_LIST_E)rows[lv - 1].action_id));
				UIDebug.Log("skill up: " + line.Replace("\n", " / "));
				buffer.AddMessage(line);
			}
		}
		return buffer;
	}

	/// <summary>Common message MSG_SKILL_UP with its tags filled.</summary>
	static string MakeSkillUpLine(string member, string lineName, int level, string action)
	{
		TempMessageControl tmp = new TempMessageControl();
		CMessage mes = new CMessage(tmp);
		mes.SetBuff(MessageManager.GetCommonMsg());
		mes.SetStr(0, member);
		mes.SetStr(1, lineName);
		mes.SetStr(2, action);
		mes.SetValue(0, level, 0);
		mes.MakeMesWin(MSG_SKILL_UP);
		return tmp.Text[0];
	}
}
