using UnityEngine;

/// <summary>
/// The interface of a casino game's scene. Its set-up is done once the message window the games
/// talk through has been made (MessageWindowUtility makes it once a frame until it is). When the
/// game asks for the casino to close (casino.Close), the scene's interface goes.
/// </summary>
public class CasinoNGUI : MonoBehaviour
{
	public static CasinoNGUI Instance { get; private set; }

	void Awake()
	{
		Instance = this;
		casino.Close = false;
	}

	void Update()
	{
		if (casino.Close) {
			casino.Close = false;
			Destroy(gameObject);
		}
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
