/// <summary>
/// Picks the default motion pack path by language, where any language code above japan uses the US
/// pack and otherwise the Japanese one; it also holds the shared motion manager.
/// </summary>
public static class btl_motinfo
{
	public const string BTL_DEF_MOTINFO_PACK_FILEPATH = "bin/def_motinfo2_jp.pak";
    public const string BTL_DEF_MOTINFO_PACK_FILEPATH_US = "bin/def_motinfo2_us.pak";
    public static CBattleMotionInfoManager btlMotInfoMan;

    static btl_motinfo()
    {
    }

    public static string GetDefMotInfoPackFilePath()
    {
        string[] bgPaths = { BTL_DEF_MOTINFO_PACK_FILEPATH, BTL_DEF_MOTINFO_PACK_FILEPATH_US };
        if (lang_func.GetLanguageCode() > lang_func.Language.japan)
        {
            return bgPaths[1];
        }
        return bgPaths[0];
    }

}
