/// <summary>
/// A key of the old menu as it runs: its definition, its cursor (env), and whether it has been
/// set up since it became active (it is ready to use then).
/// </summary>
public class MKEY_CTRL
{
	public MKEY_CTRL_DEF def;
	public MKEY_CTRL_ENV env = new MKEY_CTRL_ENV();
	public bool ready;

	public MKEY_CTRL(MKEY_CTRL_DEF def)
	{
		this.def = def;
		env.grid_wh.s0 = def.grid_w;
		env.grid_wh.s1 = def.grid_h;
	}
}
