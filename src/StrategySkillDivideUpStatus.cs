/// <summary>The steps of the skill-point screen (StrategySkillDivideUp); None (0) is no step.</summary>
public enum StrategySkillDivideUpStatus
{
	None = 0,
	Idling,
	Init,
	Begin,
	PreCommand,
	WaitCommand,
	DivideUpList,
	DivideUp,
	FinalConfirmation,
	EndMessageSetting,
	EndMessage,
	AskContinue,
	End,
	Exit,
}
