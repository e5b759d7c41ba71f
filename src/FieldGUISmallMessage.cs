using UnityEngine;

/// <summary>
/// The field's small prompt window (the navigation prompt): a message, an OK button that calls
/// the delegate set for it, and a cancel button, shown or not, that closes the window.
/// </summary>
public class FieldGUISmallMessage : MonoBehaviour
{
	public delegate void PressOKDelegate();

	/// <summary>The window (shown while the prompt is open).</summary>
	public GameObject window;
	public UILabel messageLabel;
	public GameObject okButton;
	public GameObject cancelButton;

	PressOKDelegate pressOK;

	static FieldGUISmallMessage instance;

	/// <summary>The prompt window of the field (null while none is made).</summary>
	public static FieldGUISmallMessage Get()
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

	public void SetPressOKDelegate(PressOKDelegate dg)
	{
		pressOK = dg;
	}

	/// <summary>Shows the window with a message; cancelBtn shows its cancel button.</summary>
	public void Open(string message, bool cancelBtn)
	{
		window.SetActive(true);
		messageLabel.text = message;
		okButton.SetActive(true);
		cancelButton.SetActive(cancelBtn);
	}

	public void Close()
	{
		window.SetActive(false);
	}

	/// <summary>The OK button calls this.</summary>
	public void PressOK()
	{
		if (pressOK != null) {
			pressOK();
		}
	}

	/// <summary>The cancel button calls this.</summary>
	public void PressCancel()
	{
		Close();
	}
}
