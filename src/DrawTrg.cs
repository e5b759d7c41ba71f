/// <summary>What a redraw of the field's interface is for (DrawTriggerManager).</summary>
public static class DrawTrg
{
	public enum Type
	{
		/// <summary>The party members' status (names, HP, MP, colours).</summary>
		CharStatus,
		Gold,
		Num,
	}
}
