using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The villagers the player can talk to: CheckNPCTalkID2 lists the villagers of the scene near
/// the control character, nearest first (NpcSearchList their scene character ids, NpcCounterList
/// whether each is talked to across a counter).
/// </summary>
public static class npcload
{
	public static List<int> NpcSearchList = new List<int>();
	public static List<int> NpcCounterList = new List<int>();

	/// <summary>
	/// Lists the villagers within range of the control character, and within angle (radians) of
	/// its facing when angle is above 0. Returns the nearest one's character id (-1 when none),
	/// and its counter flag in counter.
	/// </summary>
	public static int CheckNPCTalkID2(dqCScene scene, float angle, out int counter, float range)
	{
		NpcSearchList.Clear();
		NpcCounterList.Clear();
		counter = 0;
		CCharacter2 player = scene.GetControlChara();
		if (player == null) {
			return -1;
		}
		Vector3 pos = player.GetPosition();
		Vector3 rot = player.GetRotation();
		Vector3 front = new Vector3(Mathf.Sin(rot.y), 0f, Mathf.Cos(rot.y));
		List<KeyValuePair<float, int>> found = new List<KeyValuePair<float, int>>();
		for (int id = 0; id < dqCScene.CHARA_NUM; id++) {
			CCharacter2 chara = scene.GetCharacter(id);
			if (chara == null || chara == player || scene.VillagerMan.ConvertCharaIDtoUniqueID(id) < 0) {
				continue;
			}
			Vector3 to = chara.GetPosition() - pos;
			float dist = to.magnitude;
			if (dist > range) {
				continue;
			}
			if (angle > 0f && Vector3.Angle(front, new Vector3(to.x, 0f, to.z)) * Mathf.Deg2Rad > angle) {
				continue;
			}
			found.Add(new KeyValuePair<float, int>(dist, id));
		}
		found.Sort((a, b) => a.Key.CompareTo(b.Key));
		foreach (KeyValuePair<float, int> f in found) {
			CVillage_load_stateinfo info = scene.VillagerMan.GetVillagerInfoUniqueID(scene.VillagerMan.ConvertCharaIDtoUniqueID(f.Value));
			NpcSearchList.Add(f.Value);
			NpcCounterList.Add(info != null ? info.counter : 0);
		}
		if (NpcSearchList.Count == 0) {
			return -1;
		}
		counter = NpcCounterList[0];
		return NpcSearchList[0];
	}
}
