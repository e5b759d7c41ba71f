/// <summary>
/// Kind of an event battle (EV_BTL_INFO_SET.btl_type): a plain one, or a battle-load fight
/// against an enemy team or with the party's own team.
/// </summary>
public enum EVBTL
{
	EVBTL_NORMAL,
	EVBTL_BTLLOAD_ENEMY,
	EVBTL_BTLLOAD_MYTEAM,
}
