/*
 * On the press-down edge of an NGUI press, deactivates one configured object and then activates
 * another, skipping any field left unset. Start only logs an error for a missing field.
 */
using UnityEngine;

//スプライトが押されたことに反応して動作するようにに
//(uguiでいえばOnClickListener)
public class ChangeActiveState : MonoBehaviour
{
	// activeにしたいGameObjectを指定します
	public GameObject activeObject;
	 
	// inactiveにしたいGameObjectを指定します
	public GameObject InactiveObject;
	 
	// Use this for initialization
	void Start () {
	 
	    // エラー処理
	    if( activeObject == null ) {
	        Debug.LogError( "activeObject is null" );
	    }
	    if( InactiveObject == null ) {
	        Debug.LogError( "InactiveObject is null" );
	    }
	}
	 
	// スプライトが押されたら呼ばれる
	void OnPress( bool isPressed ) {
	    // Releases are ignored. Because deactivation runs first, assigning the same object to both
	    // fields leaves it active.
	    if( isPressed ) {
	        // 有効→無効
	        if( InactiveObject != null ) {
	            InactiveObject.SetActive(false);
	        }
	        // 無効→有効
	        if( activeObject != null ) {
	            activeObject.SetActive(true);
	        }
	    }
	}
}
