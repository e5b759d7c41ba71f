using UnityEngine;

/// <summary>
/// What the alchemy pot's list helpers may do to their window: make parts usable or not (their
/// colliders, their brightness) and switch the whole window's buttons.
/// </summary>
public class AlchemyPotWindowUtility
{
	private GUIWindow window;

	public AlchemyPotWindowUtility(GUIWindow window)
	{
		this.window = window;
	}

	public void EnableObject(GameObject go, bool enb)
	{
		window.EnableObject(go, enb);
	}

	public void EnableObjectCollider(GameObject go, bool enb)
	{
		window.EnableObjectCollider(go, enb);
	}

	public void EnableObjectColor(GameObject go, bool enb)
	{
		window.EnableObjectColor(go, enb);
	}

	/// <summary>Switches every button of the window's view.</summary>
	public void SetEnable(bool enb)
	{
		window.EnableObjectCollider(window.windowInstance, enb);
	}
}
