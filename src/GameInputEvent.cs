// ----------------------------------------------------------------------
// Game用Inputイベントスクリプト
// ----------------------------------------------------------------------
using UnityEngine;

public class GameInputEvent : MonoBehaviour
{
	/// <summary>
	/// Sends Unity's OnDestroy on to OnDestroyInner, so subclasses add teardown by overriding it.
	/// </summary>
	void OnDestroy () {
		
		OnDestroyInner();
	}
	
	protected virtual void OnDestroyInner()
	{
	}	
}
