/// <summary>
/// System string numbers of the party's names (mloop.GetSystemString): from
/// MSG_CS_PARTY_ORDER_0 the names by party order, from MSG_CS_CHARA_AROUSU_RIKU the names by unit
/// id.
/// </summary>
public enum MESS_CS_CHARANAME
{
	MSG_CS_PARTY_ORDER_0		= 60,
	MSG_CS_CHARA_AROUSU_RIKU	= 64,
	MSG_CS_CHARA_YANGASU,
	MSG_CS_CHARA_ZECIKA,
	MSG_CS_CHARA_KUKURU,
}
