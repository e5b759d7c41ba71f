using UnityEngine;

/// <summary>
/// The scene of the test-play battle mode: it boots the game (the main component) with the show
/// mode set to TESTPLAY_BTL, so the game loop runs battles instead of the title.
/// </summary>
public class TestPlayBattle : MonoBehaviour
{
	void Awake()
	{
		mloop_sub.SetGameShowMode(eTESTPLAY_MODE.TESTPLAY_BTL);
		gameObject.AddComponent<main>();
	}
}
