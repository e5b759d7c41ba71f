/// <summary>
/// What kind of place a map number is: dungeons are the maps from 100, towers from 200 (their
/// light does not follow the time of day); below 100 the field and towns.
/// </summary>
public static class dq_mapinfo
{
	const int DUNGEON_TOP = 100;
	const int TOWER_TOP = 200;
	const int MAP_END = 300;

	public static bool IsCheckDungeon(int map_no)
	{
		return DUNGEON_TOP <= map_no && map_no < TOWER_TOP;
	}

	public static bool IsCheckTower(int map_no)
	{
		return TOWER_TOP <= map_no && map_no < MAP_END;
	}

	/// <summary>The map names by number: the data file param/map_name.txt, a line "number name" each.</summary>
	const string MAP_NAME_FILE = "param/map_name.txt";

	static System.Collections.Generic.Dictionary<int, string> mapNames;

	/// <summary>The name of map map_no (its files' name, such as "m02t01"); empty when the table has none.</summary>
	public static string GetMapName(int map_no)
	{
		if (mapNames == null) {
			mapNames = new System.Collections.Generic.Dictionary<int, string>();
			FileBytePtr buff = new FileBytePtr();
			int size;
			if (@file.LoadFile2(MAP_NAME_FILE, ref buff, out size)) {
				foreach (string line in System.Text.Encoding.UTF8.GetString(buff.bytes, buff.pos, size).Split('\n')) {
					string[] w = line.Split(new char[] { ' ', '\t', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
					int no;
					if (w.Length >= 2 && int.TryParse(w[0], out no)) {
						mapNames[no] = w[1];
					}
				}
			}
		}
		string name;
		return mapNames.TryGetValue(map_no, out name) ? name : string.Empty;
	}

	/// <summary>The kind of place a map is: towers from 200, dungeons from 100, the world map 0, the towns below 100.</summary>
	public static DQ_MT GetMapSelType(int map_no)
	{
		if (IsCheckTower(map_no)) {
			return DQ_MT.TOWER;
		}
		if (IsCheckDungeon(map_no)) {
			return DQ_MT.DUNGEON;
		}
		return (map_no == 0) ? DQ_MT.FIELD : DQ_MT.TOWN;
	}

	/// <summary>The title of a map as the player reads it (the map name table's); empty when the table has none.</summary>
	public static string GetMapTitle(int map_no)
	{
		return FieldSaveInfo.GetSaveMapName(map_no);
	}
}
