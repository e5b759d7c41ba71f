/*
 * Adds a three-slot status machine and a static singleton per TClass to StateFlowBase.
 * SetNextStatus queues a status, and ChangeNextStatus makes it current while saving the old one.
 * default(TStatus) means none, so a status equal to the default cannot be queued. InitInstance
 * registers the singleton, and OnDestroy runs OnDestroyInner and then clears it.
 */
using UnityEngine;


public class StateFlowBaseTemplate<TClass, TStatus> : StateFlowBase
{
	[HideInInspector]
	protected TStatus currentStatus;
	[HideInInspector]
	protected TStatus oldStatus;
	[HideInInspector]
	protected TStatus nextStatus;
	protected readonly TStatus noneStatus = default(TStatus);
	
	
	public virtual bool IsStatusReadyToUse()
	{
		bool isReady = false;
		
		// Ready only when the current status is not the default and equals the subclass's ready
		// status; with the base GetStatusReadyToUse, which returns the default, it is never ready.
		if (!this.currentStatus.Equals(noneStatus) && this.currentStatus.Equals(this.GetStatusReadyToUse())) {
			isReady = true;
		}
		
		return isReady;
	}
	
	protected virtual TStatus GetStatusReadyToUse()
	{
		return default(TStatus);
	}
	
	protected void SetNextStatus(TStatus next)
	{
		// Queuing over a status not yet applied logs a warning but still replaces it.
		if (!this.nextStatus.Equals(noneStatus)) {
			Debug.LogWarning(string.Format("override Next Status: {0} {1}", nextStatus.ToString(), next.ToString()));
		}
		nextStatus = next;
	}
	
	protected void ChangeNextStatus()
	{
		// Does nothing when no status is queued.
		if (!this.nextStatus.Equals(noneStatus)) {
			this.oldStatus = this.currentStatus;
			this.currentStatus = this.nextStatus;
			this.nextStatus = noneStatus;
		}
	}


	// シングルトンアクセス用
	static TClass instance;


	/// <summary>
	/// シングルトンアクセス用
	/// </summary>
	public static TClass Get()
	{
		return instance;
	}

	/// <summary>
	/// The static field is separate for each TClass and TStatus pair; a second registration logs an
	/// error and keeps the first instance.
	/// </summary>
	protected void InitInstance(TClass t)
	{
		if(instance == null)
		{
			instance = t;
		}
		else
		{
			Debug.LogError("Instance is Exist.");
		}
	}

	


	/// <summary>
	/// 破棄
	/// </summary>
	void OnDestroy()
	{
		UIDebug.Log(this.name + ": OnDestroy()");
		OnDestroyInner();
		// Cleared after OnDestroyInner, so subclasses can still reach Get() during their cleanup.
		instance = default(TClass);
	}
	protected virtual void OnDestroyInner()
	{
	}
}
