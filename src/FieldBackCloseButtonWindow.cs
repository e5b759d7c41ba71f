using UnityEngine;

/// <summary>
/// The back and close buttons of the field menu screens (view Common/BackClose_Btn). It slides in
/// and out with MoveWindow; the button pressed is kept until it slides in again.
/// </summary>
public class FieldBackCloseButtonWindow : GUIDelayWindow
{
	nameShop.ePressCmnBtn	pressBtn = nameShop.ePressCmnBtn.None;

	public nameShop.ePressCmnBtn PressBtn
	{
		get { return pressBtn; }
	}

	public override void MoveWindow(bool sw)
	{
		if (sw) {
			pressBtn = nameShop.ePressCmnBtn.None;
		}
		EnableObjectCollider(gameObject, sw);
		base.MoveWindow(sw);
	}

	public void PressBackBtn()
	{
		pressBtn = nameShop.ePressCmnBtn.Back;
	}

	public void PressCloseBtn()
	{
		pressBtn = nameShop.ePressCmnBtn.Close;
	}
}
