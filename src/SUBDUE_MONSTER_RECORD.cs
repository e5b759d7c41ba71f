using System.Collections.Generic;

/// <summary>
/// The monster record of a save (the monster dictionary, mons_dic): an entry for each monster the
/// party has defeated, in the order they were first defeated.
/// </summary>
[System.Serializable]
public class SUBDUE_MONSTER_RECORD
{
	public List<SUBDUE_MONSTER_DATA> monster = new List<SUBDUE_MONSTER_DATA>();

	public void Init()
	{
		monster.Clear();
	}

	public void CopyTo(SUBDUE_MONSTER_RECORD other)
	{
		other.monster.Clear();
		foreach (SUBDUE_MONSTER_DATA data in monster) {
			SUBDUE_MONSTER_DATA copy = new SUBDUE_MONSTER_DATA();
			data.CopyTo(copy);
			other.monster.Add(copy);
		}
	}
}
