/// <summary>
/// The environment the field menu's commands run in: the scene they act on (the game loop's main
/// scene).
/// </summary>
public class DQCMDENV_INFO
{
	public dqCScene GetScene()
	{
		return mloop.GetMainScene();
	}

	mgCStack stack = new mgCStack();

	/// <summary>The texture number the menu's extra screens (the guide map) draw with.</summary>
	public int ext_cmd_texno;

	/// <summary>The memory the menu's commands load into (equipment lists, motion packs).</summary>
	public mgCStack getStack()
	{
		return stack;
	}
}
