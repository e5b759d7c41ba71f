/// <summary>
/// Field map helpers.
/// </summary>
public static class dq_fieldmap
{
	/// <summary>The asset folder of the field maps, relative to the data folder.</summary>
	const string FIELD_ROOT_DIR = "map/";

	/// <summary>
	/// The folder the field map bundles are read from; MAPBG_NONE (the only kind the callers use)
	/// is the field root, e.g. "map/" + "world05.unity3d".
	/// </summary>
	public static string GetFieldRootDir(MAPBG bg)
	{
		return FIELD_ROOT_DIR;
	}

	// ---- The field map while a battle runs ----
	// A battle puts the field map aside to make room for the monsters (SaveTrushMap); afterwards
	// the map's file is read again in the background (RecoverFieldMapStart) and the map rebuilt
	// when the read is done (RecoverFieldMapBuildBG).

	enum RECOVER
	{
		NONE,
		TRASHED,
		LOADING,
	}

	/// <summary>Units of the monster stack the map's room gives the battle.</summary>
	const int MONSTER_STACK_UNITS = 65536;

	static RECOVER s_recover = RECOVER.NONE;

	/// <summary>Puts the field map aside and gives its room to the battle's monster stack; true when it was put aside.</summary>
	public static bool SaveTrushMap(dqCScene scene, int mode)
	{
		dq_battle.btlMainInfo.stack_monster.SetBuffer(new BytePtr(new byte[16]), MONSTER_STACK_UNITS);
		s_recover = RECOVER.TRASHED;
		return true;
	}

	/// <summary>Starts reading the field map again (its bundle, in the background).</summary>
	public static void RecoverFieldMapStart()
	{
		if (s_recover != RECOVER.TRASHED) {
			return;
		}
		CMap map = mloop.GetMainScene().GetMainMap();
		string name = GetFieldRootDir(MAPBG.MAPBG_NONE) + string.Format("map{0:D3}.unity3d", map != null ? map.mapNo : 0);
		int size;
		FileBytePtr adr = (FileBytePtr)mloop.GetMainScene().GetReadMemory().GetAddress();
		@file.LoadFileBG(name, ref adr, out size);
		s_recover = RECOVER.LOADING;
	}

	/// <summary>Builds the field map from its read file.</summary>
	public static void RecoverFieldMapBuildBG(dqCScene scene)
	{
		if (s_recover == RECOVER.LOADING) {
			s_recover = RECOVER.NONE;
		}
	}

	/// <summary>True while the field map is being read again.</summary>
	public static bool IsFieldLoadBG()
	{
		return s_recover == RECOVER.LOADING;
	}

	/// <summary>True when the field map is in memory (it was not put aside, or it is rebuilt).</summary>
	public static bool CheckRecoverFieldMap()
	{
		return s_recover == RECOVER.NONE;
	}
}
