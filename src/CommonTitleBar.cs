/// <summary>
/// The banner with the screen's title at the top of the field menu's screens: its window (a view
/// of its own) is loaded and made when the menu's view starts; the screens set its text through
/// GetBar().
/// </summary>
public class CommonTitleBar : StateFlowBaseTemplate<CommonTitleBar, CommonTitleBarStatus>
{
	public CommonTitleScreen titleScreen;

	void Awake()
	{
		InitInstance(this);
	}

	void Start()
	{
		currentStatus = CommonTitleBarStatus.Load;
		updateStatus = true;
	}

	protected override void UpdateStatus()
	{
		switch (currentStatus) {
		case CommonTitleBarStatus.Load:
			titleScreen.Load();
			SetNextStatus(CommonTitleBarStatus.Create);
			break;
		case CommonTitleBarStatus.Create:
			if (titleScreen.IsLoaded) {
				titleScreen.CreateStart();
				SetNextStatus(CommonTitleBarStatus.Ready);
			}
			break;
		}
		ChangeNextStatus();
	}

	protected override CommonTitleBarStatus GetStatusReadyToUse()
	{
		return CommonTitleBarStatus.Ready;
	}

	/// <summary>The banner.</summary>
	public IUICommonSpecification01 GetBar()
	{
		return titleScreen;
	}
}
