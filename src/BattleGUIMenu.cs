using UnityEngine;

/// <summary>
/// The battle's menu controls: while a battle takes commands, the device's physical back button
/// steps back through them (it goes to the member before).
/// </summary>
public class BattleGUIMenu
{
	static BattleGUIMenu s_instance = new BattleGUIMenu();

	bool physicalButton;

	public static BattleGUIMenu Get()
	{
		return s_instance;
	}

	public void InitPhysicalButtonManager()
	{
		physicalButton = true;
	}

	public void TermPhysicalButtonManager()
	{
		physicalButton = false;
	}

	public bool IsPhysicalButtonManager()
	{
		return physicalButton;
	}

	/// <summary>The back button: the command of the member before is chosen again.</summary>
	public void PhysicalBackButton()
	{
		if (physicalButton) {
			battle_cmd.BackCommand();
		}
	}
}
