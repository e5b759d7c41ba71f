using UnityEngine;

/// <summary>
/// Makes its object follow a target transform: after every update the object takes the target's
/// position, rotation and scale (as chosen), with the offsets added. With no target it stays where
/// it is; when the target is destroyed the component destroys itself unless told not to.
/// </summary>
public class Compliance2 : MonoBehaviour
{
	public Transform target;
	public bool affectPosition = true;
	public bool affectRotation = true;
	public bool affectScale = true;
	public Vector3 offsetPosition = Vector3.zero;
	public Quaternion offsetRotation = Quaternion.identity;
	public bool thisDestroyIfCutReference = true;

	bool hadTarget;

	void LateUpdate()
	{
		if (target == null) {
			if (hadTarget && thisDestroyIfCutReference) {
				Object.Destroy(this);
			}
			return;
		}
		hadTarget = true;
		if (affectPosition) {
			transform.position = target.position + offsetPosition;
		}
		if (affectRotation) {
			transform.rotation = target.rotation * offsetRotation;
		}
		if (affectScale) {
			transform.localScale = target.localScale;
		}
	}
}
