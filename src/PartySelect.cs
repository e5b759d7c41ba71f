using UnityEngine;

/// <summary>
/// The party window the field menu picks a member from (the item menu's target): each member's
/// name and status, the description of what is used shown over it (DescriptionSetMethod), and
/// darkening from outside while another window asks something.
/// </summary>
public class PartySelect : MonoBehaviour
{
	public delegate void DescriptionDelegate(UILabel label);

	static PartySelect instance;

	/// <summary>The label the description of what is used shows in.</summary>
	public UILabel descriptionLabel;
	/// <summary>Fills the description (the window that uses the party select sets it).</summary>
	public DescriptionDelegate DescriptionSetMethod;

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

	/// <summary>Shows the description of what is used.</summary>
	public void SetDescription()
	{
		if (DescriptionSetMethod != null && descriptionLabel != null) {
			DescriptionSetMethod(descriptionLabel);
		}
	}

	/// <summary>Darkens the party window by rate (sw), keeping the colours in changer to be reverted by it.</summary>
	public static void SetColorFromOutside(bool sw, float rate, ColorChanger changer)
	{
		if (instance == null || !sw) {
			return;
		}
		changer.ChangeBrightness(instance.GetComponentsInChildren<UIWidget>(true), rate);
	}

	/// <summary>Forgets the party window (so nothing outside keeps it).</summary>
	public static void UnsetColorFromOutside()
	{
		if (instance != null) {
			instance.DescriptionSetMethod = null;
		}
		instance = null;
	}
}
