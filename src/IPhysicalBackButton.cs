/// <summary>
/// A screen that acts on the device's back key (UICamera's interface stack hands it the press).
/// </summary>
public interface IPhysicalBackButton
{
	void OnClickPhysicalBackButton();
}
