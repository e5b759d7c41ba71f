/// <summary>A row of a spell list: the spell, the MP it costs the caster and whether the caster can cast it now.</summary>
public class ListMagicSpellOne : ListDataOne
{
	public int adjustUsedMP;
	public bool useable;

	public override void Init()
	{
		base.Init();
		adjustUsedMP = 0;
		useable = false;
	}

	public override void DebugDump()
	{
		UIDebug.Log("ListMagicSpellOne:" + (ACTION_LIST_E)item_no + ":" + itemType + ":" + optValue + ":" + optIndex + ":MP" + adjustUsedMP + ":" + useable);
	}

	public static new ListMagicSpellOne Create()
	{
		ListMagicSpellOne one = new ListMagicSpellOne();
		one.Init();
		return one;
	}
}
