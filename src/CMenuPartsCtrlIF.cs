using System.Collections.Generic;

/// <summary>
/// The old menu's key control: the menu's keys by name (from dq_menu's key table), the key now
/// active, and the requests the touch screens send it. A key made active is set up on the next
/// Step (KEYINIT_RESET when asked, then KEYINIT) and is ready to use from then; each Step runs
/// the active key's ALWAYS handler and then an OK or cancel sent to it.
/// </summary>
public class CMenuPartsCtrlIF
{
	Dictionary<string, MKEY_CTRL> keys = new Dictionary<string, MKEY_CTRL>();
	MKEY_CTRL activeKey;
	MKEY_CTRL nextKey;
	bool nextReset;
	MKEY_FUNC_ARG activeArg;
	menu_ctrl.eMKEY_OVER_STATUS overFlow;
	bool requestOK;
	bool requestCancel;
	int frameCount;

	/// <summary>Adds a key (its definition from the key table).</summary>
	public void AddKey(MKEY_CTRL_DEF def)
	{
		keys[def.name] = new MKEY_CTRL(def);
	}

	public MKEY_CTRL SerachKey(string name)
	{
		MKEY_CTRL key;
		return keys.TryGetValue(name, out key) ? key : null;
	}

	/// <summary>The cursor of a key (null for a key the menu has not).</summary>
	public MKEY_CTRL_ENV GetEnvOrder(string name)
	{
		MKEY_CTRL key = SerachKey(name);
		return (key != null) ? key.env : null;
	}

	/// <summary>The definition of the key active (null with none).</summary>
	public MKEY_CTRL_DEF GetDef()
	{
		return (activeKey != null) ? activeKey.def : null;
	}

	public string GetActiveKeyName()
	{
		return (activeKey != null) ? activeKey.def.name : string.Empty;
	}

	/// <summary>Makes a key active from the next Step; reset sets it up afresh (KEYINIT_RESET first).</summary>
	public void SetActiveKey(string name, bool reset)
	{
		MKEY_CTRL key = SerachKey(name);
		if (key == null) {
			UIDebug.LogWarning("CMenuPartsCtrlIF: no key " + name);
			return;
		}
		nextKey = key;
		nextReset = reset;
		key.ready = false;
	}

	/// <summary>Makes a key active at once (set up now, not on the next Step).</summary>
	public void SetActiveKeyForce(string name)
	{
		SetActiveKey(name, false);
		ChangeKey();
	}

	/// <summary>True when the key is active, set up and waiting (no other key asked for).</summary>
	public bool IsActiveKeyReadyToUse(string name)
	{
		return nextKey == null && activeKey != null && activeKey.ready && activeKey.def.name == name && !requestOK && !requestCancel;
	}

	/// <summary>The key starts over: its cursor back at the start, to be set up again.</summary>
	public void KeyReset(MKEY_CTRL key)
	{
		if (key == null) {
			return;
		}
		key.env.Reset();
		key.ready = false;
	}

	/// <summary>A decision for the key active (as the OK button of the old menu).</summary>
	public void SendOK()
	{
		requestOK = true;
	}

	/// <summary>A cancel for the key active.</summary>
	public void SendCancel()
	{
		requestCancel = true;
	}

	/// <summary>Nothing active and nothing asked (the menu is shut).</summary>
	public void Clear()
	{
		activeKey = null;
		nextKey = null;
		requestOK = false;
		requestCancel = false;
		overFlow = menu_ctrl.eMKEY_OVER_STATUS.MKEY_OVER_NONE;
	}

	//-------------------------------------------------------------- cursor over its grid
	public bool CheckOverFlowStatus(menu_ctrl.eMKEY_OVER_STATUS status)
	{
		return (overFlow & status) != 0;
	}

	public void SetOverFlowStatus(menu_ctrl.eMKEY_OVER_STATUS status)
	{
		overFlow = status;
	}

	/// <summary>
	/// Keeps the active key's cursor within rows 0 to max_y and columns 0 to max_x, noting the
	/// side it ran past; true when it did.
	/// </summary>
	public bool CheckOverFlowStatus(int max_y, int max_x)
	{
		if (activeKey == null) {
			return false;
		}
		MKEY_CTRL_ENV env = activeKey.env;
		menu_ctrl.eMKEY_OVER_STATUS over = menu_ctrl.eMKEY_OVER_STATUS.MKEY_OVER_NONE;
		if (env.pos.y < 0) {
			over |= menu_ctrl.eMKEY_OVER_STATUS.MKEY_OVER_UP;
			env.pos.y = 0;
		}
		else if (env.pos.y > max_y) {
			over |= menu_ctrl.eMKEY_OVER_STATUS.MKEY_OVER_DOWN;
			env.pos.y = (short)max_y;
		}
		if (env.pos.x < 0) {
			over |= menu_ctrl.eMKEY_OVER_STATUS.MKEY_OVER_LEFT;
			env.pos.x = 0;
		}
		else if (env.pos.x > max_x) {
			over |= menu_ctrl.eMKEY_OVER_STATUS.MKEY_OVER_RIGHT;
			env.pos.x = (short)max_x;
		}
		overFlow = over;
		return over != menu_ctrl.eMKEY_OVER_STATUS.MKEY_OVER_NONE;
	}

	/// <summary>The bits of the frame count since the active key was set up (a blink's phase).</summary>
	public int CheckFrmBit(int bit)
	{
		return frameCount & bit;
	}

	//-------------------------------------------------------------- stepping
	int Call(MKEY_CTRL_DEF.KeyFunc func)
	{
		if (func == null || activeKey == null) {
			return 0;
		}
		return func(activeArg, menu_base.GetMenuPartsMan());
	}

	void ChangeKey()
	{
		if (nextKey == null) {
			return;
		}
		activeKey = nextKey;
		bool reset = nextReset;
		nextKey = null;
		activeArg = new MKEY_FUNC_ARG(this, activeKey.env);
		overFlow = menu_ctrl.eMKEY_OVER_STATUS.MKEY_OVER_NONE;
		frameCount = 0;
		UIDebug.Log("CMenuPartsCtrlIF: key " + activeKey.def.name);
		if (reset) {
			Call(activeKey.def.keyinit_reset);
		}
		Call(activeKey.def.keyinit);
		activeKey.ready = true;
	}

	/// <summary>One frame of the old menu: a key asked for is set up, the active key runs, then an OK or cancel is handled.</summary>
	public void Step()
	{
		ChangeKey();
		if (activeKey == null) {
			requestOK = false;
			requestCancel = false;
			return;
		}
		frameCount++;
		MKEY_CTRL key = activeKey;
		Call(key.def.always);
		if (requestOK) {
			requestOK = false;
			if (nextKey == null) {
				Call(key.def.ok_2);
			}
		}
		if (requestCancel) {
			requestCancel = false;
			if (nextKey == null) {
				Call(key.def.cancel_2);
			}
		}
		ChangeKey();
	}
}
