/*
 * Base for UI state components. Begin resets the quit and finish flags, Update calls UpdateStatus
 * each frame only while playing and while updateStatus is set, and End clears updateStatus.
 * CallQuit runs Quit at most once per Begin. CheckQuitEnd reports true until Quit has been called
 * and then defers to IsQuitEnd. Panel, brightness and button hooks are left empty here for
 * subclasses.
 */
using UnityEngine;


public delegate void StateExitDelegate();


public class StateFlowBase : MonoBehaviour, IControlTouchObject
{
	// システム側でSetComponentEnabledにより切り替えるGUIステートのEnableプロパティ
	bool		enableStateComponent;
	/// <summary>
	/// The setter writes enabled only when the value changes, so this flag and the component's
	/// enabled stay in step while this property is their only writer.
	/// </summary>
	public bool enableState
	{
		get {
			return enableStateComponent;
		}
		set {
			if (enableStateComponent != value) {
				enabled = value;
				enableStateComponent = value;
			}
		}
	}

	public bool			updateStatus;
	bool				IsQuitCalled = false;
	
	protected bool		isRunFinishDelegate = false;
	public StateExitDelegate	finishDelegate		= null;
	
	
	/// <summary>
	/// メニュー画面から起動されたときに1度リセットする関数。
	/// 独自の状態リセットが必要なときに実装する。
	/// </summary>
	public virtual void StartMenu() {
		
	}

	public virtual void Begin()
	{
		isRunFinishDelegate = false;
		IsQuitCalled = false;
	}

	public virtual void End()
	{
		updateStatus = false;
	}
	
	void Update()
	{
		if (!Application.isPlaying) {
			return;
		}
		
		if (updateStatus) {
			UpdateStatus();
		}
	}
	
	protected virtual void UpdateStatus()
	{
	}
	
	public void CallQuit()
	{
		// Calls after the first are ignored until Begin clears the flag.
		if (IsQuitCalled) {
			return;
		}
		
		Quit();
		IsQuitCalled = true;
	}
	
	protected virtual void Quit()
	{
	}

	public bool CheckQuitEnd()
	{
		bool isEnd = true;
		
		// Before CallQuit has run, a state counts as already ended.
		if (IsQuitCalled) {
			isEnd = IsQuitEnd();
		}
		
		return isEnd;
	}
	
	protected virtual bool IsQuitEnd()
	{
		return true;
	}
	
	public virtual void BringInBack(int type)
	{
	}
	
	/// <summary>
	/// back_btn を押したときのアクションを設定
	/// </summary>
	public virtual void BackButton()
	{
	}

	/// <summary>
	/// close_btn を押したときのアクションを設定
	/// </summary>
	public virtual void CloseButton()
	{
		// Close quits the state by default, while Back does nothing unless overridden.
		CallQuit();
	}
	
	public virtual void MoveWindowAndDisablePanelFinish()
	{
		EnableUIPanel(false);
	}
	
	public void SetExitDelegate(StateExitDelegate delgateFunc)
	{
		finishDelegate = delgateFunc;
	}

	protected virtual void EnableUIPanel(bool sw)
	{
	}
	
	public virtual void DownScreenBrightness()
	{
	}
	
	public virtual void AddDownScreenBrightness()
	{
	}
	
	public virtual void ResetScreenBrightness()
	{
	} 
	
	public virtual void ForceResetScreenBrightness()
	{
	}
	
	public virtual void ChangeScreenBrightness(bool sw)
	{
		// true calls DownScreenBrightness and false calls ResetScreenBrightness, so in subclasses
		// that count depth these calls nest.
		if (sw) {
			DownScreenBrightness();
		}
		else {
			ResetScreenBrightness();
		}
	}
}
