using UnityEngine;

/// <summary>
/// The interface of a casino game's scene. Its set-up is done once the message window the games
/// talk through has been made (MessageWindowUtility makes it once a frame until it is).
/// </summary>
public class CasinoNGUI : MonoBehaviour
{
	public static CasinoNGUI Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this) {
			Instance = null;
		}
	}

	public bool IsSetupEnd()
	{
		MessageWindow window = MessageWindowUtility.GetWindow();
		return window != null && window.IsCreateWindow;
	}
}
