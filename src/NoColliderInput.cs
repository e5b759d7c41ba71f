using UnityEngine;

/// <summary>
/// Base of the inputs that read touches directly instead of through a collider; they all stop
/// while any window holds the lock.
/// </summary>
public class NoColliderInput : MonoBehaviour
{
	static int _lockCount;

	public static bool EnableInput
	{
		get { return _lockCount == 0; }
	}

	public static void LockInput()
	{
		_lockCount++;
	}

	public static void UnlockInput()
	{
		if (_lockCount > 0) {
			_lockCount--;
		}
	}
}
