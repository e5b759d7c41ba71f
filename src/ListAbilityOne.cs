/// <summary>A row of a skill list: the skill, the MP it costs the member and whether the member can use it now.</summary>
public class ListAbilityOne : ListMagicSpellOne
{
	public static new ListAbilityOne Create()
	{
		ListAbilityOne one = new ListAbilityOne();
		one.Init();
		return one;
	}
}
