using System.Collections.Generic;

/// <summary>
/// The field animals that give an item once: for each unique id, the save bit that records the
/// gift and the animal's walking speed, from Data/param/place_animal.txt (tab-separated).
/// </summary>
public static class place_animal
{
	const string FILE_NAME = "param/place_animal.txt";

	class ANIMAL_INFO
	{
		public int		get_bit_no;
		public float	move_speed;
	}

	static Dictionary<int, ANIMAL_INFO> _table;

	static Dictionary<int, ANIMAL_INFO> Table
	{
		get {
			if (_table == null) {
				_table = new Dictionary<int, ANIMAL_INFO>();
				FileBytePtr buff = null;
				int size;
				if (@file.LoadFile2(FILE_NAME, ref buff, out size)) {
					foreach (string raw in buff.GetFileString(size).Split('\n')) {
						string line = raw.TrimEnd('\r');
						if (line.Length == 0 || line[0] == '#') {
							continue;
						}
						string[] col = line.Split('\t');
						ANIMAL_INFO info = new ANIMAL_INFO();
						info.get_bit_no = int.Parse(col[1]);
						info.move_speed = float.Parse(col[2], System.Globalization.CultureInfo.InvariantCulture);
						_table[int.Parse(col[0])] = info;
					}
				} else {
					Debug.LogError("place_animal: no table " + FILE_NAME);
				}
			}
			return _table;
		}
	}

	/// <summary>The save bit of an animal's gift; -1 (outside every bit range) for unknown ids.</summary>
	public static int GetFieldNPCGetBitNo(int unique_id)
	{
		ANIMAL_INFO info;
		return Table.TryGetValue(unique_id, out info) ? info.get_bit_no : -1;
	}

	public static float GetFieldNPCMoveSpeed(int unique_id)
	{
		ANIMAL_INFO info;
		return Table.TryGetValue(unique_id, out info) ? info.move_speed : 0.0f;
	}
}
