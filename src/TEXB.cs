/// <summary>
/// Texture block numbers of the texture manager. The battle uses the 22 blocks from TEXB_MONSTER
/// for monsters and the 10 from TEXB_FREE for its other models.
/// </summary>
public enum TEXB
{
	TEXB_NONE = -1,
	TEXB_MONSTER = 200,
	TEXB_FREE = 242,
}
