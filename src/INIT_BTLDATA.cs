/// <summary>
/// The stages of the battle's background load, in the order dq_battle.BattleInitDataLoadThread
/// runs them. END is negative: the callers test "(int)stage &lt; 0" for finished.
/// </summary>
public enum INIT_BTLDATA
{
	END = -1,
	INIT = 0,
	WEAPON_LOAD,
	WEAPON_BUILD,
	MONS_LOAD,
	MONS_BUILD,
	PCMOT_BUILD,
	DEFMOT_LOAD,
	DEFMOT_BUILD,
	SPLMHO_LOAD,
	SPLMHO_BUILD,
	BTLEFF_LOAD,
	BTLEFF_BUILD,
	E201_B_MSG_LOAD,
	E201_B_MSG_BUILD,
	EFFECT_BUILD_WAIT,
}
