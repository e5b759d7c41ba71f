/*
 * Spawns two active prefab copies per frame until 200 exist, laid out on a grid.
 */
using UnityEngine;

public class RequestObjectInstance : MonoBehaviour {

	private int instanceCount;
	public Transform prefab;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(instanceCount < 200){
			for(int createOBJ = 0; createOBJ < 2; createOBJ++){
				// count/20 picks the column and count%20 the row, 30 units apart; count 45 lands
				// at (-100, -110, 500).
				Transform _obj = Instantiate(prefab, new Vector3(-160f + (instanceCount / 20 * 30f), -260f + (instanceCount % 20 * 30f), 500f), Quaternion.identity) as Transform;
				_obj.gameObject.SetActive(true);
				instanceCount++;
			}
		}
	}
}
