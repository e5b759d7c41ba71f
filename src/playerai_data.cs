/// <summary>The player-AI data of the battle (bin_ext/player_ai.txt), loaded with the battle data.</summary>
public static class playerai_data
{
	public const string PLAYER_AI_DIR		= "bin_ext/";
	public const string PLAYER_AI_FILEPATH	= "player_ai.txt";

	/// <summary>The loaded data; file stays null until LoadAIFile has read it.</summary>
	public class PLAYER_AI_FILE
	{
		public CPlayerAIFileHeader file;
	}

	public static PLAYER_AI_FILE PlayerAIFile = new PLAYER_AI_FILE();

	/// <summary>Reads the player-AI data; a missing or unreadable file leaves none.</summary>
	public static void LoadAIFile(FileBytePtr read_buff, mgCStack stack)
	{
		PlayerAIFile.file = null;
		int size;
		@file.ChangeDir(PLAYER_AI_DIR);
		bool loaded = @file.LoadFile2(PLAYER_AI_FILEPATH, ref read_buff, out size);
		@file.ChangeDir(null);
		if (!loaded) {
			return;
		}
		CPlayerAIFileHeader header = new CPlayerAIFileHeader();
		if (header.Load(read_buff.GetFileString(size))) {
			PlayerAIFile.file = header;
		}
	}
}
