/// <summary>
/// Fixes which DEV entries serve general file access and sound file access.
/// </summary>
public static class file_def
{
    public const DEV FILE_DEV = DEV.DEV5;
    public const string CURRENT_DIR = "";
    public const DEV SOUND_FILE_DEV = DEV.DEV0;
}
