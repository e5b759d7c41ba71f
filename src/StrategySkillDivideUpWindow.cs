using UnityEngine;

/// <summary>
/// Per-skill-kind split state: before, after and original points let edits be shown and rolled
/// back.
/// </summary>
public class SkillKindRecord
{
	public string name;
	public SKILL_INDEX_ID skillId;
	public int beforePoint;
	public int afterPoint;
	public int originalPoint;
	public bool isMax;
	public int beforeSkillLv;
};

public class SkillRecord
{
	/// <summary>
	/// Always five kinds, matching the five tabs and the loop in FinalConfirmation.
	/// </summary>
	public SkillKindRecord[] records = new SkillKindRecord[5];
	public int beforeSkillPoint;
	public int afterSkillPoint;
	public int originalSkillPoint;
	
	public SkillRecord()
	{
		for ( int i = 0; i < records.Length; ++i )
		{
			records[i] = new SkillKindRecord();
		}
	}
};
