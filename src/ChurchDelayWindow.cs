/*
 * Adds open/closed and moving state to a delay window. Open and Close play tween move_no only when
 * the state actually changes; the tween calls MoveFinishCallback by name, which clears IsMove.
 */
using UnityEngine;
public class ChurchDelayWindow : GUIDelayWindow
{
	protected bool	openFlg;
	/// <summary>
	/// Set by Open and Close, and cleared only by the finish callback.
	/// </summary>
	protected bool	moveFlg;
	
	public ChurchDelayWindow()
	{
		openFlg = false;
		moveFlg = false;
	}
	
	// ロード
	public bool Load( bool syn )
	{
		// With syn true, returns only once IsLoaded is true.
		Load();
		
		if( syn ){
			// 終了待ち
			while( !IsLoaded ){
				
			}
		}
		
		return IsLoaded;
	}
	
	// 開始
	public virtual bool Open( int move_no = 0 )
	{
		if( !openFlg ){
			moveFlg = true;
			MoveWindowAndFinished( true, gameObject, "MoveFinishCallback", move_no );
			openFlg = true;
			return true;
		}
		
		return false;
	}

	// 終了
	public virtual bool Close( int move_no = 0 )
	{
		if( openFlg ){
			moveFlg = true;
			MoveWindowAndFinished( false, gameObject, "MoveFinishCallback", move_no );
			openFlg = false;
			return true;
		}
		
		return false;
	}
	
	// アニメーション終了時
	private void MoveFinishCallback()
	{
		moveFlg = false;
	}
	
	public virtual void MoveWindowAndFinished( bool sw, GameObject callTarget, string callMethod, int twn_list_id )
	{
		SetPrefabTagTweenWhinished( twn_list_id, callTarget, callMethod );
		// twn_list_id indexes windowPrefabTag.tweenList, and sw picks the direction.
		windowPrefabTag.tweenList[twn_list_id].Play( sw );
	}
	
	public bool IsMove{
		get{ return moveFlg; }
	}
	
	public bool IsOpen{
		get{ return openFlg; }
	}
	
	public void Destroy(){
		TweenFinished();
	}
}
