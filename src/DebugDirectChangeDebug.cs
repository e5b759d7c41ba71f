using UnityEngine;

public class DebugDirectChangeDebug : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButtonDown(1))
		{
			MapSource[] mapSources = (MapSource[]) FindObjectsOfType(typeof(MapSource));
			if (0 < mapSources.Length)
				Destroy(mapSources[0].gameObject);
			// UnloadUnusedAssets runs in the background, and the additive load of scene "B" does
			// not wait for it.
			Resources.UnloadUnusedAssets();
			Application.LoadLevelAdditive("B");
		}
	}
}
