using UnityEngine;

/// <summary>
/// The panels of the field menu's view, one a screen: a flow shows its panels (its
/// targetPanelIndex) while it runs and hides them when it ends.
/// </summary>
public class FieldUIPanelManager : MonoBehaviour
{
	public enum FieldPanelIndex
	{
		MenuCommand,
		Strength,
		SkillDivideUp,
		StrategyEquip,
		Magic,
		Suspend,
		TeamOrganization,
		Num,
	}

	static FieldUIPanelManager instance;

	/// <summary>The panels, by FieldPanelIndex.</summary>
	public GameObject[] panels = new GameObject[(int)FieldPanelIndex.Num];

	public static FieldUIPanelManager Get()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	/// <summary>Each panel is hidden until its flow runs (after the view's objects have awoken).</summary>
	void Start()
	{
		foreach (GameObject p in panels) if (p != null) p.SetActive(false);
	}

	void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	public void EnableFieldPanel(FieldPanelIndex index, bool sw)
	{
		int i = (int)index;
		if (0 <= i && i < panels.Length && panels[i] != null) {
			panels[i].SetActive(sw);
		}
	}
}
