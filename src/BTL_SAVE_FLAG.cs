/// <summary>
/// The battle flags of a save (btl_savedata): numbered values kept for later screens, such as the
/// records taken at the ending that the battle record's second page shows. Each kind holds
/// FLAG_NUM values; the normal, the dummy and the touch flags are separate tables.
/// </summary>
[System.Serializable]
public class BTL_SAVE_FLAG
{
	public const int KIND_NUM = 5;
	public const int FLAG_NUM = 16;

	public int[] btl_flag		= new int[KIND_NUM * FLAG_NUM];
	public int[] dummy_btl_flag	= new int[KIND_NUM * FLAG_NUM];
	public int[] touch_btl_flag	= new int[FLAG_NUM];

	public void Init()
	{
		System.Array.Clear(btl_flag, 0, btl_flag.Length);
		System.Array.Clear(dummy_btl_flag, 0, dummy_btl_flag.Length);
		System.Array.Clear(touch_btl_flag, 0, touch_btl_flag.Length);
	}

	public void CopyTo(BTL_SAVE_FLAG other)
	{
		btl_flag.CopyTo(other.btl_flag, 0);
		dummy_btl_flag.CopyTo(other.dummy_btl_flag, 0);
		touch_btl_flag.CopyTo(other.touch_btl_flag, 0);
	}
}
