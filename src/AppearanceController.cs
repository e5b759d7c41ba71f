using UnityEngine;


//--------------------------------------------------------------
/*!
	@brief	カメラからの距離による表示切り替え
*/
//--------------------------------------------------------------
public class AppearanceController : MonoBehaviour
{
///////////////////////////////////////////////////////////////
//								変数

//--------------------------------------------------------------
/*!
	@brief カットオフ距離
*/
//--------------------------------------------------------------
	public	float	visibleDistance;
			/// <summary>
			/// Squared once in Start so Update can compare with sqrMagnitude and skip a square
			/// root; 10 becomes 100.
			/// </summary>
			float	squareVisibleDistance;
			/// <summary>
			/// Starts true, so the first toggle happens only once the camera is beyond range.
			/// </summary>
			bool	visible = true;
//--------------------------------------------------------------
/*!
	@brief 初期化
*/
//--------------------------------------------------------------
	//!
	//! @brief 初期化
	//! @param なし
	//! @return なし
	//!
	private void		Start()
	{
		// Changing visibleDistance after Start has no effect on the cutoff, since the square is
		// not recomputed.
		squareVisibleDistance = visibleDistance * visibleDistance;
	}

//--------------------------------------------------------------
/*!
	@brief 更新処理
*/
//--------------------------------------------------------------
	//!
	//! @brief	毎フレームの更新処理
	//! @param なし
	//! @return	なし
	//! @retval なし
	//! @attention なし
	//!
	private	void	Update()
	{
		// Zero disables the check entirely, leaving children in their current state.
		if (visibleDistance == 0.0f || Camera.main == null)
		{
			return;
		}

		bool visibled;
		visibled = (transform.position - Camera.main.transform.position).sqrMagnitude <= squareVisibleDistance;
		if (visible != visibled)
		{
			// Only direct children are toggled, never this object, so Update keeps running while
			// they are hidden.
			foreach (Transform child in transform)
			{
				child.gameObject.SetActive(visibled);
			}
            visible = visibled;
		}
	}
}

/* --- End of File --- */
