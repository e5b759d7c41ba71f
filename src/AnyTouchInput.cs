/*
 * Turns a full-screen box collider into a tap catcher that calls configured methods on other
 * scripts. Callers switch touch types on and off with EnableAnyTouchInput, which keeps one bit per
 * TouchType and enables the collider only while at least one bit is set. OnDrag adds up movement
 * while the finger is down. On release, OnPress counts the gesture as a tap if that movement
 * stayed within touchMoveLimit, then fires the TouchParam entry of each enabled type.
 * mBlockInputCounter stops presses from being handled while input is blocked.
 */
using UnityEngine;

public class AnyTouchInput : MonoBehaviour
{
	public enum TouchType
	{
		None = -1,
		Balloon = 0,   	// 吹き出し領域
		Navi,			// ナビ領域
		Num,
	};

	[System.Serializable]
	public class TouchParam
	{
		public MonoBehaviour scriptWithMethodToInvoke;
		public string methodToInvoke;
		public float delay;
	};
	
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;
	public float delay;
	
	public	float	touchTimeLimit = 0.2f;
	public	float   touchMoveLimit = 15.0f;
	
	/// <summary>
	/// Indexed by TouchType value, so Balloon uses slot 0 and Navi uses slot 1.
	/// </summary>
	public	TouchParam[] touchParam	= new TouchParam[(int)TouchType.Num];

	BoxCollider box;
	/// <summary>
	/// Bit i set means TouchType i is enabled; with Balloon and Navi both on the value is 3.
	/// </summary>
	int touchTypeStatus;
	protected UIBlockInputCounter mBlockInputCounter;

	/// <summary>
	/// Sum of absolute drag deltas per axis; drags of (5,-3) then (-4,2) give (9,5), magnitude
	/// about 10.3, which is within the default limit of 15.
	/// </summary>
	Vector2 integratingMove = Vector2.zero;
	/// <summary>
	/// Tracks the collider's current state so the collider is only touched when the
	/// enabled/disabled state flips.
	/// </summary>
	bool enableBoxCollider;
	
	/// <summary>
	/// A release only fires when this was set by a matching press, so a release with no press
	/// before it is ignored.
	/// </summary>
	bool isPressTrue;
	
	void Awake()
	{
		enableBoxCollider = false;
	}

	void Start()
	{
		box = gameObject.GetComponent<BoxCollider>();
		InitAnyTouch();
	}
	
	void InitAnyTouch()
	{
		if( box != null )
		{
			box.enabled = false;
			box.size = new Vector3( 640, 960, 1 );
		}
		
		ClearAnyTouchParam();
		touchTypeStatus = 0;
	}
	
	//NGUIのOnPress()/OnDrag()は、BlockInput中に止まらないので
	//FarmManBackFarmが参照するBlockInput状態を取得して
	//OnPress()/OnDrag()を止めるためにここでBlockInputCounterを更新する
	public void OnBlockInput (bool block)
	{
		mBlockInputCounter.Block (block);
	}
	
	public void EnableAnyTouchInput( bool sw, TouchType tType )
	{
		// Only Balloon and Navi pass this range check.
		if( (int)tType > -1 && (int)tType < (int)TouchType.Num )
		{
			if( sw )
			{
				int bit = 1 << (int)tType;
				touchTypeStatus |= bit;
			}
			else
			{
				if( tType == TouchType.None )
				{
					touchTypeStatus = 0;
				}
				else
				{
					int bit = 1 << (int)tType;
					touchTypeStatus &= ~bit;
				}
			}
		}
		
		bool enableColliderVal = false;
		if( touchTypeStatus != 0 )
		{
			enableColliderVal = true;
		}
		
		if( enableBoxCollider != enableColliderVal )
		{
			if( enableColliderVal )
			{
				// Clears leftover drag and press state so old movement cannot reject the first tap
				// after enabling.
				ClearAnyTouchParam();
				box.enabled = true;
			}
			else
			{
				box.enabled = false;
			}
			enableBoxCollider = enableColliderVal;
		}
	}
	
	void OnPress( bool isPressed )
	{
		// While blocked, both press and release return early, so the accumulated state is left
		// untouched.
		if (mBlockInputCounter.IsBlock){
			return;
		}
		if( isPressed )
		{
			isPressTrue = true;
			
		}
		else
		{
			if( isPressTrue == true)
			{
				// Cleared before IsValidTouch, which requires it to be false.
				isPressTrue = false;
			
				if( IsValidTouch() )
				{
					PlayInvoke();
				}
			}
			
			// Every release resets the accumulators, whether or not the tap was valid.
			ClearAnyTouchParam();
		}
	}
	
	void OnDrag( Vector2 delta )
	{
		// Absolute values make back-and-forth movement add up instead of cancelling out.
		integratingMove += new Vector2( Mathf.Abs( delta.x ), Mathf.Abs( delta.y ) );
	}
	
	void ClearAnyTouchParam()
	{
		isPressTrue = false;
		
		integratingMove = Vector2.zero;
	}
	
	bool IsValidTouch()
	{
		bool ret = false;

		UIDebug.Log ( ">"+integratingMove+" mag:"+integratingMove.magnitude +" sqrMag:"+integratingMove.sqrMagnitude );
		
		if( isPressTrue == false && integratingMove.magnitude <= touchMoveLimit )
		{
			ret = true;
		}
		
		return ret;
	}
	
	void PlayInvoke()
	{
		int bit = 0;
		// Every enabled type fires, in index order, so Balloon runs before Navi.
		for( int i=0; i<(int)TouchType.Num; i++ )
		{
			bit = 1 << i;
			if( (touchTypeStatus & bit) != 0 )
			{
				xplayInvoke( i );
			}
		}
	}
	
	void xplayInvoke( int touchTypeIndex )
	{
		TouchParam target = touchParam[touchTypeIndex];
		if( target.scriptWithMethodToInvoke != null )
		{
			// A zero delay uses SendMessage at once; any other value schedules the method by name
			// with Invoke after that many seconds.
			if( target.delay == 0 )
			{
				target.scriptWithMethodToInvoke.SendMessage( target.methodToInvoke );
			}
			else
			{
				target.scriptWithMethodToInvoke.Invoke( target.methodToInvoke, target.delay );
			}
		}
	}
}
