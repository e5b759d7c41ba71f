/// <summary>The steps of the field item menu (FieldTool); None (0) is no step.</summary>
public enum FieldToolStatus
{
	None = 0,
	Idling,
	WaitCommand,
	EventDriven,
	End,
	// The item screen (FieldTool): its window loads, then the command side is brought to the
	// item keys and followed through a command.
	Init,
	Begin,
	SyncItemMain,
	SyncItemSel,
	SyncItemCmd,
	Action,
	TargetSelect,
	TransferSelect,
	TransferSlot,
	SortSelect,
}
