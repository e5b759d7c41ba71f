/// <summary>The first skill line of each party member, as the skill windows show it.</summary>
public enum SkillKind
{
	None,
	Sword,
	Ax,
	Dirk,
	Sword2,
}
