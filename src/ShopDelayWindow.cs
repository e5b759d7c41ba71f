using UnityEngine;

/// <summary>
/// A shop-style window that slides in on Open and out on Close with the tween of the given number,
/// and knows whether it is open and whether it is still moving.
/// </summary>
public class ShopDelayWindow : GUIDelayWindow
{
	protected bool	openFlg;
	protected bool	moveFlg;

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

	/// <summary>The same as Open(int), for callers that pass the tween number as 0.0.</summary>
	public bool Open( double move_no )
	{
		return Open( (int)move_no );
	}

	public bool Close( double move_no )
	{
		return Close( (int)move_no );
	}

	void MoveFinishCallback()
	{
		moveFlg = false;
	}

	/// <summary>Plays tween twn_list_id; a view without that tween ends the move at once.</summary>
	public void MoveWindowAndFinished( bool sw, GameObject callTarget, string callMethod, int twn_list_id )
	{
		if( twn_list_id < windowPrefabTag.tweenList.Length ){
			SetPrefabTagTweenWhinished( twn_list_id, callTarget, callMethod );
			windowPrefabTag.tweenList[twn_list_id].Play( sw );
		}
		else{
			callTarget.SendMessage( callMethod );
		}
	}

	/// <summary>Lets the window take touches or not, showing it bright or dimmed.</summary>
	public void SetEnable( bool enable )
	{
		if( windowInstance != null ){
			EnableObject( windowInstance, enable );
		}
	}

	public bool IsMove{
		get{ return moveFlg; }
	}

	public bool IsOpen{
		get{ return openFlg; }
	}

	/// <summary>Destroys the view at once.</summary>
	public void Destroy(){
		openFlg = false;
		moveFlg = false;
		TweenFinished();
	}
}
