/// <summary>
/// Which equipment dq_mainchara.EquipDrawOnOff shows: the weapon only, or every piece after
/// checking what is equipped.
/// </summary>
public enum EQUIP_DRAW
{
	EQUIP_DRAW_WEAPON,
	EQUIP_DRAW_CHK_ALL,
}
