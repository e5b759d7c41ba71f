/*
 * Loads the scene named in changeSceneName whenever ChangeScene is called.
 */
using UnityEngine;

public class TestChangeScene : MonoBehaviour {

	public string changeSceneName;

	public void ChangeScene()
	{
		Application.LoadLevel(changeSceneName);
	}
}
