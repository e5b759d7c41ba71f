/// <summary>
/// The guide line the field menu shows at the foot of the screen (fieldcmd_util.UpdateDrawGuidMessage):
/// on the main commands, while choosing a member to tidy, and while choosing whom to hand an item.
/// </summary>
public enum eGUIDEMES_MODE
{
	GUIDEMES_M_MAINCMD_EXIT = 0,
	GUIDEMES_M_DOUGU_SEIRI,
	GUIDEMES_M_ITEMHANDS_CHARA,
}
