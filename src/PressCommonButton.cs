/// <summary>
/// The field menu's common buttons as a screen flow sees them (FieldRecordOfBattle,
/// FieldAlchemyPot): None while neither back nor close was pressed.
/// </summary>
public enum PressCommonButton
{
	None = 0,
	Close,
	Back,
}
