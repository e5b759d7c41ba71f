/// <summary>
/// A screen that the device's back key reaches: it tells whether the quit dialog may open now.
/// </summary>
public interface IControlPhysicalButton
{
	bool CanOpenQuitDialog();
}
