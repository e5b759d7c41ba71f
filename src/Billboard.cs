/*
 * In each LateUpdate, turns the object so that its forward axis runs along the line from the
 * active camera to the object. Running in LateUpdate means the camera has already been moved by
 * this frame's Update calls.
 */
using UnityEngine;


//--------------------------------------------------------------
/*!
	@brief	ビルボード処理を行うコンポーネントクラス

*/
//--------------------------------------------------------------
public class Billboard : MonoBehaviour
{
/*
	---------------------------------------------------------------
							メソッド
	---------------------------------------------------------------
*/
//--------------------------------------------------------------
/*!
	@brief	更新後の処理
	@param	なし
	@return	なし
*/
//--------------------------------------------------------------
	private	void	LateUpdate()
	{
		if( App.cameraManager == null )
		{
			return;
		}
		Camera camera = App.cameraManager.GetActiveUnityCamera();
		// Unity's bool conversion treats both a null camera and a destroyed camera as false.
		if (camera)
		{
			Vector3 direction = transform.position - camera.transform.position;
			Quaternion rotation = Quaternion.LookRotation(direction);
			transform.rotation = rotation;
		}
	}
};

/* --- End of File --- */
