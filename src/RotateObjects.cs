/*
 * Spins each listed transform every frame at speed degrees per second about its local z, then y,
 * then x axes, skipping zero components.
 */
using UnityEngine;

public class RotateObjects : MonoBehaviour {
	[System.Serializable]
	public class Setting {
		public Transform obj;
		public Vector3	speed;
	}
	public Setting[] animSettings;
	
	// Update is called once per frame
	void Update () {
		foreach (Setting s in animSettings) {
			if (s.speed.z != 0f) {
				s.obj.Rotate(Vector3.forward * Time.deltaTime * s.speed.z);
			}
			if (s.speed.y != 0f) {
				s.obj.Rotate(Vector3.up * Time.deltaTime * s.speed.y);
			}
			if (s.speed.x != 0f) {
				s.obj.Rotate(Vector3.right * Time.deltaTime * s.speed.x);
			}
		}
	}
}
