using UnityEngine;

public class DummyMemGetter : MonoBehaviour {

	public GameObject createTarget;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (Input.anyKey)
		{
			Vector3 _pos = new Vector3(0,0,0);
			// Every frame a key is held spawns one more copy, and the copies are never freed.
			GameObject clone = Instantiate(createTarget, _pos, Quaternion.identity) as GameObject;		// コピー生成
		}
	}
}
