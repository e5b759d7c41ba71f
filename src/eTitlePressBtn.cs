/// <summary>
/// Title screen buttons; None is zero, so TaptoStart is one.
/// </summary>
public enum eTitlePressBtn
{
	None			= 0,
	
	TaptoStart,
	BeginInterrupt,
	AdventureContinue,
	BeginAutoSavedata,
	VolumeSettings,
	Communication,
	Lincense,
	DQPortal,
	Attention,
};
