using System.Collections.Generic;

/// <summary>
/// The villagers of a scene: each one's unique id (its number in the village data), its scene
/// character id and its state.
/// </summary>
public class CVillagerMan
{
	class VILLAGER
	{
		public int unique_id;
		public int chara_id;
		public CVillage_load_stateinfo info;
	}

	List<VILLAGER> villagers = new List<VILLAGER>();

	/// <summary>Puts a villager in the scene (a unique id already there is replaced).</summary>
	public void Entry(int unique_id, int chara_id, CVillage_load_stateinfo info)
	{
		villagers.RemoveAll(v => v.unique_id == unique_id);
		VILLAGER vill = new VILLAGER();
		vill.unique_id = unique_id;
		vill.chara_id = chara_id;
		vill.info = info;
		villagers.Add(vill);
	}

	/// <summary>The scene character id of a villager; -1 when there is no such villager.</summary>
	public int GetSceneCharaID(int unique_id)
	{
		VILLAGER v = villagers.Find(x => x.unique_id == unique_id);
		return (v != null) ? v.chara_id : -1;
	}

	/// <summary>The unique id of the villager that is scene character chara_id; -1 when none is.</summary>
	public int ConvertCharaIDtoUniqueID(int chara_id)
	{
		VILLAGER v = villagers.Find(x => x.chara_id == chara_id);
		return (v != null) ? v.unique_id : -1;
	}

	/// <summary>The action a villager's script runs; -1 when there is no such villager.</summary>
	public int GetVillagerAction(int unique_id)
	{
		CVillage_load_stateinfo info = GetVillagerInfoUniqueID(unique_id);
		return (info != null) ? info.script.action : -1;
	}

	/// <summary>A villager's state; null when there is no such villager.</summary>
	public CVillage_load_stateinfo GetVillagerInfoUniqueID(int unique_id)
	{
		VILLAGER v = villagers.Find(x => x.unique_id == unique_id);
		return (v != null) ? v.info : null;
	}
}
