/*
 * Battle-screen state base whose EnableUIPanel, called for example from
 * MoveWindowAndDisablePanelFinish, switches the battle panels listed in targetPanelIndex on or
 * off.
 */
using UnityEngine;

public class StateBattleFlowBase<TClass, TStatus> : StateFlowBaseTemplate<TClass, TStatus>
{
	/// <summary>
	/// Empty by default, so EnableUIPanel does nothing until indices are assigned.
	/// </summary>
	public BattleUIPanelManager.BattlePanelIndex[] targetPanelIndex = new BattleUIPanelManager.BattlePanelIndex[0];
	
	protected override void EnableUIPanel(bool sw)
	{
		// Without a battle panel manager nothing is toggled.
		if (BattleUIPanelManager.Get() != null) {
			for (int i = 0; i < this.targetPanelIndex.Length; ++i) {
				BattleUIPanelManager.Get().EnableBattlePanel(this.targetPanelIndex[i], sw);
			}
		}
	}
	
	protected override void OnDestroyInner()
	{
		if (UIDebug.IsMeasuresMemoryLeak) {
			targetPanelIndex = null;	//for UIManager1.0 MemoryLeak対策.
		}
		
		base.OnDestroyInner();
	}
}
