/// <summary>The devices files are read from (file_def): DEV0 the sound files', DEV5 the data files'.</summary>
public enum DEV
{
	DEV0 = 0,
	DEV1,
	DEV2,
	DEV3,
	DEV4,
	DEV5,
}
