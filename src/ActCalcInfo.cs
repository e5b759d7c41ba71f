/// <summary>
/// Holds the actor, target, extra info and random generator for one action calculation, and changes
/// which of them the getters return according to the mode. SetInfo and SetGenRnd fill the inputs.
/// SetCounterMode, SelfMode and NormalMode switch the view without changing the stored references,
/// so the same inputs can be read as a normal, counter or self-targeted action.
/// </summary>
public class ActCalcInfo
{
	public ActCalcInfo()
	{
		this.p_actor = null;
		this.p_target = null;
		this.p_extra = null;
		this.p_gen_rnd = null;
		this.m_mode = ActCalcInfo.MODE.NORMAL;
	}

	private void SetActor(BTL_TARGET_INFO a)
	{
		this.p_actor = a;
	}

	private void SetTarget(BTL_TARGET_INFO t)
	{
		this.p_target = t;
	}

	private void SetExtra(BTL_EXTRA_INFO e)
	{
		this.p_extra = e;
	}

	/// <summary>
	/// In COUNTER mode the stored target is the one acting, so actor and target swap roles.
	/// </summary>
	public BTL_TARGET_INFO GetActor()
	{
		if (this.m_mode == ActCalcInfo.MODE.COUNTER)
		{
			return this.p_target;
		}
		return this.p_actor;
	}

	/// <summary>
	/// COUNTER returns the stored actor as the target, which is the swap. SELF also returns the
	/// stored actor, so actor and target become the same object.
	/// </summary>
	public BTL_TARGET_INFO GetTarget()
	{
		if (this.m_mode == ActCalcInfo.MODE.COUNTER || this.m_mode == ActCalcInfo.MODE.SELF)
		{
			return this.p_actor;
		}
		return this.p_target;
	}

	/// <summary>
	/// COUNTER reads the separate cnt_extra so the base extra stays untouched. GetBaseExtra ignores
	/// the mode.
	/// </summary>
	public BTL_EXTRA_INFO GetExtra()
	{
		if (this.m_mode == ActCalcInfo.MODE.COUNTER)
		{
			return this.cnt_extra;
		}
		return this.p_extra;
	}

	public BTL_EXTRA_INFO GetBaseExtra()
	{
		return this.p_extra;
	}

	public CounterActionInfo GetCounterInfo()
	{
		return this.cnt_info;
	}

	public bcalcRand GetGenRnd()
	{
		return this.p_gen_rnd;
	}

	/// <summary>
	/// Passing true switches to COUNTER and resets cnt_extra to a single-target counter through
	/// CreateCounterInfo. Passing false only leaves COUNTER, so SELF mode survives a false call.
	/// </summary>
	public void SetCounterMode(bool flag)
	{
		if (flag)
		{
			this.m_mode = ActCalcInfo.MODE.COUNTER;
			this.cnt_extra.CreateCounterInfo();
		}
		else if (this.m_mode == ActCalcInfo.MODE.COUNTER)
		{
			this.m_mode = ActCalcInfo.MODE.NORMAL;
		}
	}

	public void SelfMode()
	{
		this.m_mode = ActCalcInfo.MODE.SELF;
	}

	public void NormalMode()
	{
		this.m_mode = ActCalcInfo.MODE.NORMAL;
	}

	public void SetInfo(BTL_TARGET_INFO a, BTL_TARGET_INFO t, BTL_EXTRA_INFO e)
	{
		this.SetActor(a);
		this.SetTarget(t);
		this.SetExtra(e);
	}

	public void SetGenRnd(bcalcRand r)
	{
		this.p_gen_rnd = r;
	}

	public bool IsNull()
	{
		// Returns true when any of the four inputs fails its ! test. Both SetInfo and SetGenRnd
		// must have run for this to return false.
		return !this.p_actor || !this.p_target || !this.p_extra || !this.p_gen_rnd;
	}

	private BTL_TARGET_INFO p_actor;

	private BTL_TARGET_INFO p_target;

	private BTL_EXTRA_INFO p_extra;

	private BTL_EXTRA_INFO cnt_extra = new BTL_EXTRA_INFO();

	private bcalcRand p_gen_rnd;

	private ActCalcInfo.MODE m_mode;

	private CounterActionInfo cnt_info = new CounterActionInfo();

	private enum MODE
	{
		NORMAL,
		COUNTER,
		SELF
	}
}
