/// <summary>The steps of the strength screen (FieldStrength); None (0) is no step.</summary>
public enum FieldStrengthStatus
{
	None = 0,
	Idling,
	Init,
	Begin,
	Single,
	AllLoad,
	AllCreate,
	AllStart,
	All,
	End,
	Finish,
	Exit,
}
