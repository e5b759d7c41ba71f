/*
 * Each frame, sets only the object's world yaw to the active camera's yaw plus 180 degrees, with
 * pitch and roll at zero, so the object stays upright.
 */
using UnityEngine;


//--------------------------------------------------------------
/*!
	@brief	ビルボード処理を行うコンポーネントクラス

*/
//--------------------------------------------------------------
public class BillboardY : MonoBehaviour
{
/*
	---------------------------------------------------------------
							メソッド
	---------------------------------------------------------------
*/
//--------------------------------------------------------------
/*!
	@brief	更新処理
	@param	なし
	@return	なし
*/
//--------------------------------------------------------------

	private	void	Update()
	{
		if( App.cameraManager == null )
		{
			return;
		}
		Camera camera = App.cameraManager.GetActiveUnityCamera();
		if (camera)
		{
			// Example: a camera yaw of 30 gives an object yaw of 210, so the object's forward axis
			// points back toward the camera horizontally.
			transform.rotation = Quaternion.Euler(0.0f, 180.0f + camera.transform.rotation.eulerAngles.y, 0.0f);
		}
	}
};

/* --- End of File --- */
