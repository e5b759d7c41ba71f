/// <summary>The steps of the field item menu (FieldTool); None (0) is no step.</summary>
public enum FieldToolStatus
{
	None = 0,
	Idling,
	WaitCommand,
	EventDriven,
	End,
}
