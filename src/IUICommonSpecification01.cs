/// <summary>
/// The common title banner: screen title text and the banner shown in the field menu and in battle.
/// </summary>
public interface IUICommonSpecification01
{
	void SetScreenTitleText(string mes);
	void EnableBattleCommandLabel(bool sw);
	void EnableFieldCommandLabel(bool sw);
	void EnableCommonTitleBar(bool sw);
	void SetCommonTitleBarText(string str);
	void SetCommonTitleBarText(int msgId);
}
