using UnityEngine;
using AnimationOrTween;

/// <summary>
/// NGUIのボタンメッセージの代わりのクラス.
/// 通常のNGUIのボタンメッセージはクローン作成の関係で参照が壊れる場合があり
/// 動的UI制作時にそのまま使用できないので、
/// 文字列invokeで指定された名前でmonoscriptメソッドを呼び出してもらいます。
/// </summary>
[AddComponentMenu("NGUI/Interaction/Button Invoke")]
public class UIButtonInvoke : MonoBehaviour
{
	//protectedになってるので、Inspectorとやり取りするのに、しょうがなくpublic＆同名で変数用意してます。
	// オリジナル
	/// <summary>
	/// きっかけフラグ.
	/// </summary>
	public Trigger trigger;
	
	/// <summary>
	/// 1度だけ押せるよフラグ.
	/// </summary>
	public bool clickOnceOnly = false;
	
	/// <summary>
	/// 呼貸す先のコンポーネントへの参照.
	/// </summary>
	public MonoBehaviour scriptWithMethodToInvoke;
	
	/// <summary>
	/// 呼び出すメソッドの名前.
	/// </summary>
	public string methodToInvoke;
	
	/// <summary>
	/// 呼び出しまでの遅延時間.
	/// </summary>
	public float delay;
	
	// ブロックチェック用
	/// <summary>
	/// ブロックカウンタ.
	/// </summary>
	private UIBlockInputCounter mBlockInputCounter;

	/// <summary>
	/// コライダーの有効化フラグのセーブデータ.
	/// </summary>
	private bool mIsColliderEnabledSave;
	
	/// <summary>
	/// Raises the press event.
	/// </summary>
	/// <param name='isPressed'>
	/// Is pressed.
	/// </param>
	void OnPress( bool isPressed )
	{
		// A blocked counter wins over the enabled flag, so blocked input never invokes.
		if(mBlockInputCounter.IsBlock)
		{
			return;
		}
		
		if (enabled)
		{
			// OnPress fires on both press and release; OnPressTrue keeps only the press,
			// OnPressFalse only the release.
			if (trigger == Trigger.OnPress ||
			    (trigger == Trigger.OnPressTrue  &&  isPressed) ||
			    (trigger == Trigger.OnPressFalse && !isPressed))
			{
				StartInvoke();
			}
		}
	}
	
	/// <summary>
	/// Raises the click event.
	/// </summary>
	void OnClick()
	{
		if(mBlockInputCounter.IsBlock)
		{
			return;
		}
		
		if (enabled  &&  trigger == Trigger.OnClick)
		{
			StartInvoke();
			
			// 1回のみ押せるようフラグが有効の場合、あたり判定を消してしまう。
			if( clickOnceOnly )
			{
                // The invoke runs first; disabling the BoxCollider then stops further hits. A
                // BoxCollider must be on this object.
                var collider = this.GetComponent<BoxCollider>();
                collider.enabled = false;
            }
		}
	}

	/// <summary>
	/// Raises the drag event.
	/// </summary>
	/// <param name='delta'>
	/// Delta.
	/// </param>
	void OnDrag( Vector2 delta )
	{
		if(mBlockInputCounter.IsBlock)
		{
			return;
		}
		
		if (enabled  &&  trigger == Trigger.OnDrag)
		{
			StartInvoke();
		}
	}
	
	
	/// <summary>
	/// 登録先コンポーネントの指定関数を呼ぶ
	/// </summary>
	private void StartInvoke()
	{
		if (scriptWithMethodToInvoke != null)
		{
			// With zero delay, SendMessage reaches every script on the target's GameObject at
			// once; otherwise only the target component is invoked after the delay.
			if (delay == 0f)
			{
				scriptWithMethodToInvoke.gameObject.SendMessage( methodToInvoke );
			}
			else
			{
				scriptWithMethodToInvoke.Invoke( methodToInvoke, delay );
			}
		}
	}
	
	/// <summary>
	/// Plays the invoke.
	/// </summary>
	public void PlayInvoke()
	{
		// This skips the block counter and the enabled and trigger checks.
		StartInvoke();
	}

	/// <summary>
	/// Raises the block input event.
	/// </summary>
	/// <param name='block'>
	/// Block.
	/// </param>
	private void OnBlockInput(bool block)
	{
		bool wasBlocked = mBlockInputCounter.IsBlock;
		mBlockInputCounter.Block(block);
		
		var collider = GetComponent<BoxCollider>();
		if(block)
		{
			// The collider state at the first block is saved and put back on the last unblock; hits are off
			// meanwhile.
			if(!wasBlocked)
			{
				mIsColliderEnabledSave = collider.enabled;
			}
			collider.enabled = false;
		}
		else if(!mBlockInputCounter.IsBlock)
		{
			collider.enabled = mIsColliderEnabledSave;
		}
	}
	
	/// <summary>
	/// Sets the invoke parameter.
	/// </summary>
	/// <param name='target'>
	/// Target.
	/// </param>
	/// <param name='mono'>
	/// Mono.
	/// </param>
	/// <param name='funcName'>
	/// Func name.
	/// </param>
	/// <param name='time'>
	/// Time.
	/// </param>
	public static void SetInvokeParameter( UIButtonInvoke target, MonoBehaviour mono, string funcName, float time = 0f )
	{
		target.scriptWithMethodToInvoke = mono;
		target.methodToInvoke = funcName;
		target.delay = time;
	}
	
	/// <summary>
	/// Sets the invoke parameter.
	/// </summary>
	/// <param name='target'>
	/// Target.
	/// </param>
	/// <param name='inf'>
	/// Inf.
	/// </param>
	public static void SetInvokeParameter( UIButtonInvoke target, ButtonInvokeInf inf )
	{
		target.scriptWithMethodToInvoke = inf.target;
		target.methodToInvoke = inf.invoke;
		target.delay = inf.delaySecond;
	}
	
	/// <summary>
	/// Btns the invoke inf.
	/// </summary>
	/// <param name='inf'>
	/// inf
	/// </param>
	public static void PlayButtonInvokeInf( ButtonInvokeInf inf )
	{
		// This always uses Invoke, even with zero delay, so only the target component runs; a null
		// target throws.
		inf.target.Invoke( inf.invoke, inf.delaySecond );
	}
}
