/// <summary>States of the field menu's alchemy pot flow (FieldAlchemyPot): it has none of its own; None (0) is "no status".</summary>
public enum FieldAlchemyPotStatus
{
	None = 0,
}
