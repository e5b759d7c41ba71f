using UnityEngine;

/// <summary>
/// The panels of the battle interface, one per battle view, switched on and off by the battle
/// state flows. The battle interface's root carries it; Get is null outside a battle.
/// </summary>
public class BattleUIPanelManager : MonoBehaviour
{
	/// <summary>The battle views (NGUI/Battle and NGUI/BattleCommon), in panelList order.</summary>
	public enum BattlePanelIndex
	{
		BattleTop,
		CommandSelect,
		MonsterSelector,
		MonsterName,
		Who,
		ListAndCharaSelect,
	}

	static BattleUIPanelManager instance;

	public UIPanel[] panelList = new UIPanel[0];

	public static BattleUIPanelManager Get()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	public void EnableBattlePanel(BattlePanelIndex index, bool sw)
	{
		UIPanel panel = panelList[(int)index];
		if (panel != null) {
			panel.gameObject.SetActive(sw);
		}
	}
}
