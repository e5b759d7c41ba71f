/// <summary>
/// What a key handler is called with: the key's cursor (p_now), the key control, and the place
/// the cursor had when the handler last looked (for CheckSelectDif).
/// </summary>
public class MKEY_FUNC_ARG
{
	public MKEY_CTRL_ENV p_now;
	public CMenuPartsCtrlIF pCtrlIF;

	MKEY_POS lastPos;

	public MKEY_FUNC_ARG(CMenuPartsCtrlIF ctrlIF, MKEY_CTRL_ENV env)
	{
		pCtrlIF = ctrlIF;
		p_now = env;
		lastPos = env.pos;
	}

	/// <summary>How far the cursor moved along mode since the last look (then it looks again).</summary>
	public int CheckSelectDif(menu_ctrl.eMKEY_SELDIF_MODE mode)
	{
		int dif = (mode == menu_ctrl.eMKEY_SELDIF_MODE.MKEY_SELDIF_X) ? p_now.pos.x - lastPos.x : p_now.pos.y - lastPos.y;
		lastPos = p_now.pos;
		return dif;
	}

	/// <summary>1 when the cursor moved either way since the last look, else 0.</summary>
	public int CheckSelectDif()
	{
		int dif = (p_now.pos.x != lastPos.x || p_now.pos.y != lastPos.y) ? 1 : 0;
		lastPos = p_now.pos;
		return dif;
	}

	/// <summary>Sets the grid's extent along mode (the count of places there).</summary>
	public void ChangeGridLimit(menu_ctrl.eMKEY_SELDIF_MODE mode, int num)
	{
		short last = (short)(num - 1);
		if (mode == menu_ctrl.eMKEY_SELDIF_MODE.MKEY_SELDIF_X) {
			p_now.grid_wh.s0 = last;
			if (p_now.pos.x > last) {
				p_now.pos.x = last;
			}
		}
		else {
			p_now.grid_wh.s1 = last;
			if (p_now.pos.y > last) {
				p_now.pos.y = last;
			}
		}
	}

	/// <summary>The cursor's place along mode.</summary>
	public int GetCrdNow(menu_ctrl.eMKEY_SELDIF_MODE mode)
	{
		return (mode == menu_ctrl.eMKEY_SELDIF_MODE.MKEY_SELDIF_X) ? p_now.pos.x : p_now.pos.y;
	}

	/// <summary>Forgets that the cursor ran past its grid (and, with all, the place last looked at).</summary>
	public void ResetSelectOver(bool all)
	{
		pCtrlIF.SetOverFlowStatus(menu_ctrl.eMKEY_OVER_STATUS.MKEY_OVER_NONE);
		if (all) {
			lastPos = p_now.pos;
		}
	}
}
