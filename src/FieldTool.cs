/// <summary>
/// The field menu's item screen as the item commands (fldcmd_item) see it: its item list window
/// (commonItem), the party window items are used on (partySelect), and the times the screen
/// steps aside for an event a command starts (a talk, the world map) and comes back. The item
/// commands themselves run on the command side.
/// </summary>
public class FieldTool : StateFieldFlowBase<FieldTool, FieldToolStatus>
{
	public ListWindowBase commonItem;
	public PartySelect partySelect;

	private bool isEventDriven;
	private bool isMapEvent;

	void Awake()
	{
		InitInstance(this);
	}

	/// <summary>True while the screen has stepped aside for an event.</summary>
	public bool IsEventDriven
	{
		get { return isEventDriven; }
	}

	/// <summary>The screen steps aside for an event (hideTab: the tabs too).</summary>
	public void SetStartMenuEventDrivenBegin(bool hideTab)
	{
		isEventDriven = true;
		isMapEvent = false;
		if (commonItem != null && commonItem.IsCreateWindow) {
			commonItem.MoveWindow(false);
		}
		if (hideTab && FieldCharacterTab.Get() != null) {
			FieldCharacterTab.Get().characterTab.MoveWindow(false);
		}
		SetNextStatus(FieldToolStatus.EventDriven);
		ChangeNextStatus();
	}

	/// <summary>The screen steps aside for the world map.</summary>
	public void SetStartMenuMapEventDrivenBegin()
	{
		SetStartMenuEventDrivenBegin(true);
		isMapEvent = true;
	}

	/// <summary>The event the screen stepped aside for has begun its own window.</summary>
	public void SetStartMenuEventDrivenEnd()
	{
		isEventDriven = false;
	}

	/// <summary>The event is over: the screen comes back.</summary>
	public void SetEndMenuEventDrivenEnd()
	{
		isEventDriven = false;
		isMapEvent = false;
		ResetScreenBrightness();
		if (commonItem != null && commonItem.IsCreateWindow) {
			commonItem.MoveWindow(true);
		}
		if (FieldCharacterTab.Get() != null) {
			FieldCharacterTab.Get().characterTab.MoveWindow(true);
		}
		SetNextStatus(FieldToolStatus.WaitCommand);
		ChangeNextStatus();
	}

	/// <summary>The skill seed's points are spread on the skill-point screen.</summary>
	public void ToUseSkillSeedSecondHalf()
	{
		StrategySkillDivideUp skill = StrategySkillDivideUp.Get();
		if (skill != null) {
			skill.enableState = true;
			skill.StartMenu();
		}
	}
}
