/// <summary>
/// Gathers integer constants for pad masks, item and character ids, sprite and alpha modes, reverb
/// modes, NPC message kinds, draw flags and music states.
/// </summary>
public static class extfunc
{
	/// <summary>
	/// Combines the ED_PAD_TO_MENU and ED_PAD_ACTION bits: 0x10 | 0x20 gives 0x30.
	/// </summary>
	public const int ED_PAD_ACTION_DQ = 48;		/* 0x00000030 */
	public const int ED_PAD_ACTION = 32;			/* 0x00000020 */
	public const int ED_PAD_TO_EDIT = 256;		/* 0x00000100 */
	public const int ED_PAD_TO_MENU = 16;			/* 0x00000010 */
	public const int ED_PAD_VIEW = 2;				/* 0x00000002 */
	public const int ED_PAD_CANCEL = 64;			/* 0x00000040 */
	public const int ED_PAD_OPT = 128;			/* 0x00000080 */
	/// <summary>
	/// Shares bit 0x80 with ED_PAD_OPT, so a mask test cannot tell the two apart.
	/// </summary>
	public const int ED_PAD_USE_ITEM = 128;		/* 0x00000080 */
	public const int ED_PAD_MES_NEXT = 62453;		/* 0x0000f3f5 */

	public const int ITEM_ETC = 0;
	public const int ITEM_HANMMER = 1;
	public const int ITEM_GUN = 2;
	public const int ITEM_SWORD = 3;
	public const int ITEM_RING = 4;


	public const int CHRID_MINTS = 0;
	public const int CHRID_MONICA = 1;
	public const int CHRID_ROBO = 2;
	public const int CHRID_MONSTER = 3;

	public const int SPT_SCREEN = 0;
	public const int SPT_PRIM = 1;

	public const int SPT_ALPHA_DEFAULT	= 0;	/* default    */
	public const int SPT_ALPHA_BLEND		= 1;	/* blend      */
	public const int SPT_ALPHA_ADD		= 2;	/* add        */
	public const int SPT_ALPHA_SUB		= 3;	/* sub        */
	public const int SPT_ALPHA_OFF		= 4;	/* alpha off  */
	public const int TRAIN_NPC_NUM = 12;

	public const int REV_MODE_OFF = 0;
	public const int REV_MODE_ROOM = 1;
	public const int REV_MODE_STUDIO_A = 2;
	public const int REV_MODE_STUDIO_B = 3;
	public const int REV_MODE_STUDIO_C = 4;

	public const int NPC_MES_NAME = 0;
	public const int NPC_MES_MENU_HELP = 1;
	public const int NPC_MES_TRAIN_HUKIDASHI = 2;
	public const int NPC_MES_TRAIN_STATUS = 3;
	public const int NPC_MES_TRAIN_ABILITY = 4;
	public const int NPC_MES_NAME_TRAIN = 9;

	/// <summary>
	/// Draw flags are single bits, and FATR_DRAW_OFF is zero, with no bit set.
	/// </summary>
	public const int FATR_DRAW_ON	= (1 << 0);
	public const int FATR_DRAW_B_CHAIN_OFF = (1 << 1);
	public const int FATR_DRAW_T_CHAIN_OFF = (1 << 2);
	public const int FATR_DRAW_OFF = 0;

	public const int FATR_DRAW_ALL	= FATR_DRAW_ON;
	/// <summary>
	/// Sets both the draw bit and the bottom-chain-off bit: 1 | 2 gives 3.
	/// </summary>
	public const int FATR_DRAW		= FATR_DRAW_ON | FATR_DRAW_B_CHAIN_OFF;
	/// <summary>
	/// Holds only the bottom-chain-off bit, 2, without the draw bit.
	/// </summary>
	public const int FATR_DRAW_OFFALL	= FATR_DRAW_B_CHAIN_OFF;

	/// <summary>
	/// Music modes other than idle each take their own high bit, from 0x1000 to 0x8000, while idle
	/// is zero.
	/// </summary>
	public const int BGM_MODE_IDLE = 0x0000;
	public const int BGM_MODE_RUNNING = 0x1000;
	public const int BGM_MODE_PAUSE = 0x2000;
	public const int BGM_MODE_FADE = 0x4000;
	public const int BGM_MODE_TERMINATE = 0x8000;
}
