using UnityEngine;

/// <summary>
/// The root object of a map scene: the scene's objects are its children. Once the scene is loaded
/// it reports to the map manager, which moves the objects under the map that asked for the scene;
/// the emptied root then goes. A manager that cannot take the scene yet is asked again next frame.
/// With no game running (a map scene opened alone), the scene stays as it is.
/// </summary>
public class MapSource : MonoBehaviour
{
	/// <summary>Set in a world area's scene (worldNN, wm03, wm04).</summary>
	public bool worldArea;

	public bool IsWorldArea()
	{
		return worldArea;
	}

	void Update()
	{
		if (UnityMain.instance == null) {
			return;
		}
		if (UnityMain.instance.mapManager.NotifyInstance(this)) {
			Destroy(gameObject);
		}
	}
}
