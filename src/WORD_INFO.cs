/// <summary>
/// A word of the system word table (lang_func): its singular and plural forms, whether it begins
/// with a vowel sound (for "a"/"an"), its gender, and bit1_def: 1 for a common noun, which takes
/// the articles, 0 for a proper noun, which takes none.
/// </summary>
public class WORD_INFO
{
	public string[]					str = new string[(int)eWORD_INFO_STRING.WORD_INFO_STR_MAX];
	public eWORD_INFO_PHONEME_ID	phoneme = eWORD_INFO_PHONEME_ID.WORD_INFO_PHONEME_NONE;
	public eWORD_INFO_SEXID			sex = eWORD_INFO_SEXID.WORD_INFO_SEX_NONE;
	public int						bit1_def;
}
