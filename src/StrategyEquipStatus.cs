/// <summary>The steps of the tactics equipment screen (StrategyEquip); None (0) is no step.</summary>
public enum StrategyEquipStatus
{
	None = 0,
	Idling,
	Init,
	Begin,
	SyncWaitCommandTop,
	WaitCommandTop,
	ToEquip,
	SyncWaitCommand,
	WaitCommand,
	SyncEquipWait,
	EquipWait,
	ReturnTop,
	ReturnPrevious,
	End,
	Finish,
	Exit,
}
