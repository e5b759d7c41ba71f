/// <summary>
/// The field's event battles: the event battle a field event asked for, while it runs.
/// </summary>
public static class dq_ctrl_ext
{
	static EV_BTL_INFO_SET s_runEventBtl;

	/// <summary>Starts an event battle (a field event's); null: the next battle is a normal one.</summary>
	public static void SetRunEventBtlInfo(EV_BTL_INFO_SET info)
	{
		s_runEventBtl = info;
	}

	public static bool IsRunEventBattle()
	{
		return s_runEventBtl != null;
	}

	public static EV_BTL_INFO_SET GetRunEventBtlInfo()
	{
		return s_runEventBtl ?? new EV_BTL_INFO_SET();
	}

	/// <summary>The event battle running (EV_BTL_NONE in a normal battle).</summary>
	public static EV_BTL GetEventBattleMonsterGroupID()
	{
		return s_runEventBtl != null ? s_runEventBtl.tile_no : EV_BTL.EV_BTL_NONE;
	}

	// ---- Map parts near the player (the navigation asks for them) ----

	/// <summary>The prefixes of the map parts the player can lift and throw.</summary>
	static readonly string[] THROW_PARTS = { "p_tsubo", "p_taru", "p_kibako", "p_joro" };
	/// <summary>The prefix of the map parts the player can push.</summary>
	public const string PUSH_PARTS = "p_push";

	/// <summary>The map parts the last search found, nearest first.</summary>
	public static System.Collections.Generic.List<CMapParts> MapPartsList = new System.Collections.Generic.List<CMapParts>();

	/// <summary>Finds the shown map parts the character can lift, within range blocks (20 units each).</summary>
	public static void SearchEnableThrowObj(dqCScene scene, CCharacter2 chara, float range)
	{
		MapPartsList.Clear();
		CMap map = scene.GetMainMap();
		if (map == null || chara == null) {
			return;
		}
		UnityEngine.Vector3 pos = chara.GetPosition();
		foreach (CMapParts parts in map.parts) {
			foreach (string prefix in THROW_PARTS) {
				if (parts.name.StartsWith(prefix) && parts.IsShow() && UnityEngine.Vector3.Distance(pos, parts.GetPosition()) <= range * 20f) {
					MapPartsList.Add(parts);
					break;
				}
			}
		}
		MapPartsList.Sort((a, b) => UnityEngine.Vector3.Distance(pos, a.GetPosition()).CompareTo(UnityEngine.Vector3.Distance(pos, b.GetPosition())));
	}

	/// <summary>Finds the shown map parts the character can push: within range blocks and ahead of its move (any when it stands).</summary>
	public static void SearchEnablePushObj(dqCScene scene, CCharacter2 chara, UnityEngine.Vector3 pos, UnityEngine.Vector3 velo, float range)
	{
		MapPartsList.Clear();
		CMap map = scene.GetMainMap();
		if (map == null) {
			return;
		}
		foreach (CMapParts parts in map.parts) {
			UnityEngine.Vector3 to = parts.GetPosition() - pos;
			if (parts.name.StartsWith(PUSH_PARTS) && parts.IsShow() && to.magnitude <= range * 20f && (velo.sqrMagnitude == 0f || UnityEngine.Vector3.Dot(to, velo) > 0f)) {
				MapPartsList.Add(parts);
			}
		}
		MapPartsList.Sort((a, b) => UnityEngine.Vector3.Distance(pos, a.GetPosition()).CompareTo(UnityEngine.Vector3.Distance(pos, b.GetPosition())));
	}

	/// <summary>How many liftable parts the last search found, and the nearest one's position (zero when none).</summary>
	public static int GetThrowObj_RemainPos(out UnityEngine.Vector3 disp)
	{
		disp = (MapPartsList.Count > 0) ? MapPartsList[0].GetPosition() : UnityEngine.Vector3.zero;
		return MapPartsList.Count;
	}

	/// <summary>
	/// True when the map event is a ladder; one with both ends marked is set to the end the
	/// player is at (below its point: the bottom).
	/// </summary>
	public static bool CheckLadderFunctionPoint(dqCScene scene, ref CSceneEventData ed, UnityEngine.Vector3 pos, UnityEngine.Vector3 velo)
	{
		EventTypeFlag ladder = EventTypeFlag.EV_LADDER_B | EventTypeFlag.EV_LADDER_T;
		if ((ed.param.type & ladder) == 0) {
			return false;
		}
		if ((ed.param.type & ladder) == ladder) {
			ed.param.type = (pos.y < ed.matPos.y) ? EventTypeFlag.EV_LADDER_B : EventTypeFlag.EV_LADDER_T;
		}
		return true;
	}
}
