/// <summary>
/// One entry of the action table (btl_action_def_18.bin, read by CMonsterAI.Load). The general
/// parameters hold the action's numbers: [0] the lowest value of a spell's effect (or the percent
/// of attack power a weapon action strikes with, or the percent a raise or lower changes), [1] the
/// highest value, [2] the chance of a death or status action in percent, [3] the resistance that
/// works against it (SPELL_DEFENCE + 1; 0 none).
/// </summary>
public class ACTION_DATA : CppClass
{
	public const int GENERAL_PARAMETER_NUM	= 4;
	public const int MESS_NO_NUM			= 4;

	public ushort				id;
	public byte					usedMP;
	public ACTION_TYPE			actionType;
	public ACTION_EFFECT_E		effectType;
	public ACTION_SUBEFFECT_E	subEffectType;
	public ACTION_DAMAGE_E		damageType;
	public TARGET_DIR			direction;
	public TARGET_RANGE			range;
	public TARGET_SELECT		selectType;
	public MAGIC_SORT			magicSort;
	public MAGIC_TYPE			magicType;
	public ACTION_RADIUS		actionRadius;
	public ACTION_TAME			tameEffecive;
	public uint					tameBit;
	public uint					effect_flags;
	public uint					misc_flags;
	public short[]				general_parameter	= new short[GENERAL_PARAMETER_NUM];
	public short[]				mess_no				= new short[MESS_NO_NUM];

	public static implicit operator bool(ACTION_DATA data)
	{
		return data != null;
	}

	/// <summary>
	/// Reads one record: u16 id; u8 usedMP, actionType, effectType, subEffectType, damageType,
	/// direction, range, selectType, magicSort, magicType, actionRadius, tameEffecive; u32 tameBit,
	/// effect_flags, misc_flags; i16 general_parameter[4]; i16 mess_no[4] (42 bytes, little-endian).
	/// </summary>
	public void Load(ref BytePtr rawData)
	{
		id				= rawData.GetUInt16();
		usedMP			= rawData.GetByte();
		actionType		= (ACTION_TYPE)rawData.GetByte();
		effectType		= (ACTION_EFFECT_E)rawData.GetByte();
		subEffectType	= (ACTION_SUBEFFECT_E)rawData.GetByte();
		damageType		= (ACTION_DAMAGE_E)rawData.GetByte();
		direction		= (TARGET_DIR)rawData.GetByte();
		range			= (TARGET_RANGE)rawData.GetByte();
		selectType		= (TARGET_SELECT)rawData.GetByte();
		magicSort		= (MAGIC_SORT)rawData.GetByte();
		magicType		= (MAGIC_TYPE)rawData.GetByte();
		actionRadius	= (ACTION_RADIUS)rawData.GetByte();
		tameEffecive	= (ACTION_TAME)rawData.GetByte();
		tameBit			= rawData.GetUInt32();
		effect_flags	= rawData.GetUInt32();
		misc_flags		= rawData.GetUInt32();
		for (int i = 0; i < general_parameter.Length; i++) {
			general_parameter[i] = rawData.GetInt16();
		}
		for (int i = 0; i < mess_no.Length; i++) {
			mess_no[i] = rawData.GetInt16();
		}
	}
}
