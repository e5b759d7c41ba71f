using UnityEngine;

public class AddTestObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// This block is empty, so the script does nothing on input.
		if (Input.anyKey)
		{
		}
	}
}
