/// <summary>
/// Modes of the whip held by a party member (btl_pcinfo.ZesicaMutiCtrl2): NRMON is the normal
/// hold.
/// </summary>
public enum BTL_WHIP
{
	NRMON,
	ATTACK,
}
