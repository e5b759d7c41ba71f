using UnityEngine;

/// <summary>
/// The flow after a battle is won: the result messages (the last of the battle's messages), then
/// the level-ups, then its end. It also notes when the field music has started again. The battle's
/// interface object carries it (BattleGUIMain.GUIStart makes it).
/// </summary>
public class AfterBattle : StateBattleFlowBase<AfterBattle, AfterBattleStatus>
{
	/// <summary>1 while the battle's last messages (the result) are being shown, 0 otherwise.</summary>
	int lastMessagePhase;
	bool startBGM;

	void Awake()
	{
		InitInstance(this);
	}

	/// <summary>A new battle: the flow starts over.</summary>
	public override void Begin()
	{
		base.Begin();
		currentStatus = noneStatus;
		nextStatus = noneStatus;
		lastMessagePhase = 0;
		startBGM = false;
		updateStatus = false;
	}

	/// <summary>Shows the next message once the one shown has ended.</summary>
	static void StepMessage()
	{
		if (!dq_battle.BtlMess.CheckAllEnd() && dq_battle.BtlMess.CheckEnd() != 0) {
			dq_battle.BtlMess.StepNext();
		}
	}

	/// <summary>Takes up the result messages once the battle's own messages are gone.</summary>
	public void CheckLastMessagePhase()
	{
		lastMessagePhase = dq_battle.BtlResult != null && dq_battle.BtlResult.GetResult().result == BTL_ROUND_RESULT.WIN ? 1 : 0;
		if (lastMessagePhase != 0 && currentStatus == AfterBattleStatus.None) {
			SetNextStatus(AfterBattleStatus.Message);
			ChangeNextStatus();
			updateStatus = true;
		}
	}

	public int GetLastMessagePhase()
	{
		return lastMessagePhase;
	}

	/// <summary>The field's music plays again (start_bgm_play).</summary>
	public void SetStartBGM(bool start_bgm_play)
	{
		startBGM = start_bgm_play;
	}

	public bool IsStartBGM()
	{
		return startBGM;
	}

	public AfterBattleStatus GetStatus()
	{
		return currentStatus;
	}

	/// <summary>The result's messages, then the level-ups (BattleGUIMain), then the end.</summary>
	protected override void UpdateStatus()
	{
		switch (currentStatus) {
		case AfterBattleStatus.Message:
			StepMessage();
			if (dq_battle.BtlMess.CheckAllEnd()) {
				lastMessagePhase = 0;
				SetNextStatus(AfterBattleStatus.LevelUp);
			}
			break;
		case AfterBattleStatus.LevelUp:
			StepMessage();
			if (BattleGUIMain.Instance.IsLevelUpFlowEnd()) {
				SetNextStatus(AfterBattleStatus.End);
			}
			break;
		case AfterBattleStatus.End:
			updateStatus = false;
			break;
		}
		ChangeNextStatus();
	}
}
