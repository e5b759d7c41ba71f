/// <summary>Where the alchemy pot's screen leaves to: the field (the menu closes) or the field menu.</summary>
public enum AlchemyPotUIExit
{
	Field = 0,
	FieldTopMenu,
}
