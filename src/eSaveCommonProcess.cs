/// <summary>
/// Indexes save slots 0 to 5; SlotNum counts the three numbered slots and AllSlotNum all six.
/// </summary>
public enum eSaveCommonProcess 
{
	Slot01					= 0,
	Slot02					= 1,
	Slot03					= 2,
	SuspendSlot				= 3,
	AutoSlot				= 4,
	ClearDataBackupSlot		= 5,
	
	SlotNum					= 3,
	AllSlotNum				= 6,
};
