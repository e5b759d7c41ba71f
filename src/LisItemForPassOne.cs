/// <summary>A row of the list of items a member can hand over.</summary>
public class LisItemForPassOne : ListItemOne
{
	public static new LisItemForPassOne Create()
	{
		LisItemForPassOne one = new LisItemForPassOne();
		one.Init();
		return one;
	}
}
