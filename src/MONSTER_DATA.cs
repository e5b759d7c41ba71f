/**
 * 
 * MONSTER_DATA
 * 
 */

using System;
using System.Collections.Generic;

[Serializable]
public class MONSTER_DATA : CppClass {
	public string szMonsterName;
	public string szCHRFileName;
	public string szBlurFileName;
	public int width;
	public int height;
	public short unique_id;
	public short dmy_s;
	public float dic_draw_scale;
	public float dic_draw_y;
	public int length;
	public int fly_height;
	static Dictionary<string,int> nameTable;

	/// <summary>
	/// Fills the fields from one record read in fixed order: three 32-byte strings, four ints, two
	/// shorts and four floats, then 4 skipped bytes, 128 bytes in all.
	/// </summary>
	public void Load (ref BytePtr rawData) {
		this.szMonsterName = rawData.GetString (32, false);
		// Stored lower-cased, whatever case the data holds.
		this.szCHRFileName = rawData.GetString (32, false).ToLower ();
		this.szBlurFileName = rawData.GetString (32, false);
		this.width = rawData.GetInt32 ();
		this.height = rawData.GetInt32 ();
		this.unique_id = rawData.GetInt16 ();
		this.dmy_s = rawData.GetInt16 ();
		this.dic_draw_scale = rawData.GetFloat ();
		this.dic_draw_y = rawData.GetFloat ();
		this.length = rawData.GetInt32 ();
		this.fly_height = rawData.GetInt32 ();
		// Skips 4 bytes that no field keeps, so the next record starts after them.
		rawData += 4;
		// Replaces the blur name read above, so this field always ends up empty.
		this.szBlurFileName = string.Empty;
		// For these three names only, the height read from the data is replaced by 18.
		switch (this.szMonsterName) {
            case "パペットこぞう":
            case "マペットマン":
            case "ドールマスター":
            this.height = 18;
            break;
        }
	}
}
