/// <summary>The steps of the field spell screen (FieldMagic); None (0) is no step.</summary>
public enum FieldMagicStatus
{
	None = 0,
	Idling,
	Init,
	Begin,
	WaitCommand,
	TargetSelect,
	RulaLoad,
	RulaSelect,
	CastMessage,
	End,
}
