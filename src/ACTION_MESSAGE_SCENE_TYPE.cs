/// <summary>
/// The message scenes of an action (btl_mess.GetMessageSceneType): the action itself (ACT), then
/// its result on a target by side (P_ a party member, M_ a monster), with the party's variants by
/// member (HERO, YANGASU, ZECIKA, KUKURU: scene ids 0 to 3). The value is the line of a block of
/// act_mes_data.txt and act_eff_mes_data.txt that holds the scene's message number.
/// </summary>
public enum ACTION_MESSAGE_SCENE_TYPE
{
	ACT = 0,			// 行動
	P_OK,				// 成功
	M_OK,
	P_NG,				// 失敗
	M_NG,
	P_NOEFFECT,			// 効果なし
	M_NOEFFECT,
	P_DEATH,			// 即死
	M_DEATH,
	P_OK_P,				// 成功（状態上書き）
	M_OK_P,
	P_CONTINUE,			// すでにその状態
	M_CONTINUE,
	P_NG_NOMOVE,		// 行動できず失敗
	M_NG_NOMOVE,
	P_JIBAKU,			// 自爆
	M_JIBAKU,
	P_NG_HERO,
	P_NG_YANGASU,
	P_NG_ZECIKA,
	P_NG_KUKURU,
	P_NOEFFECT_HERO,
	P_NOEFFECT_YANGASU,
	P_NOEFFECT_ZECIKA,
	P_NOEFFECT_KUKURU,
	P_CONTINUE_HERO,
	P_CONTINUE_YANGASU,
	P_CONTINUE_ZECIKA,
	P_CONTINUE_KUKURU,
	P_NG_NOMOVE_HERO,
	P_NG_NOMOVE_YANGASU,
	P_NG_NOMOVE_ZECIKA,
	P_NG_NOMOVE_KUKURU,
}
