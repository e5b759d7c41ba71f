/// <summary>
/// The battle's file names: the party members' default motion scripts in the default motion pack,
/// their common battle motions in chara/bt_com.chr, and the character folder.
/// </summary>
public static class btl_file
{
	/// <summary>The motion scripts of members 0..3 in the default motion pack.</summary>
	public static readonly string[] MOTINFO_XX_BIN = { "motinfo_00.bin", "motinfo_01.bin", "motinfo_02.bin", "motinfo_03.bin" };

	/// <summary>The common battle motions of members 0..3 in chara/bt_com.chr.</summary>
	public static readonly string[] CXXX_BTCOM_CHR = { "c000_btcom.chr", "c001_btcom.chr", "c002_btcom.chr", "c003_btcom.chr" };

	const string CHARA_DIR = "chara/";

	/// <summary>A character file's path in the data folder ("pc0_0.chr" is "chara/pc0_0.chr").</summary>
	public static string ConvCharacterFilePath(string filepath)
	{
		if (filepath.StartsWith(CHARA_DIR)) {
			return filepath;
		}
		return CHARA_DIR + filepath;
	}
}
