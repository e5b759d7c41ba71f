/// <summary>Where the alchemy pot's screen was opened from: the field menu, or the field itself.</summary>
public enum AlchemyPotUIEntrance
{
	Field = 0,
	FieldTopMenu,
}
