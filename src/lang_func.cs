using UnityEngine;

/// <summary>
/// Language handling: the language in use comes from the device's language setting.
/// </summary>
public static class lang_func
{
	public static eDQ_LANG_CODE GetLanguageCode()
	{
		switch (Application.systemLanguage) {
		case SystemLanguage.Japanese:			return eDQ_LANG_CODE.LANG_NIPPON;
		case SystemLanguage.French:				return eDQ_LANG_CODE.LANG_FRA;
		case SystemLanguage.ChineseSimplified:	return eDQ_LANG_CODE.LANG_KAN;
		case SystemLanguage.ChineseTraditional:	return eDQ_LANG_CODE.LANG_HAN;
		case SystemLanguage.Korean:				return eDQ_LANG_CODE.LANG_KOR;
		default:								return eDQ_LANG_CODE.LANG_USA;
		}
	}

	/// <summary>
	/// The file of a language-dependent data file for the language in use: the Japanese file keeps
	/// its name, the others carry the language's three letters before the extension
	/// ("bin_ext/actioninfo.txt" becomes "bin_ext/actioninfo_USA.txt").
	/// </summary>
	public static void ConvertLanguageFilePath(string path, out string langPath)
	{
		eDQ_LANG_CODE langC = GetLanguageCode();
		if (langC == eDQ_LANG_CODE.LANG_NIPPON) {
			langPath = path;
			return;
		}
		string tri = xglobal.LANG_TRIGRAPH[(int)langC];
		int dot = path.LastIndexOf('.');
		if (dot > path.LastIndexOf('/')) {
			langPath = path.Substring(0, dot) + "_" + tri + path.Substring(dot);
		} else {
			langPath = path + "_" + tri;
		}
	}

	/// <summary>Reads a language-dependent data file: name is the file's own name, the language's file is read.</summary>
	public static bool LoadFile2_Lang(string name, ref FileBytePtr buff, out int size)
	{
		string langPath;
		ConvertLanguageFilePath(name, out langPath);
		return @file.LoadFile2(langPath, ref buff, out size);
	}

	/// <summary>
	/// The name as the language in use shows it. Names are kept as Unicode text here, so the shown
	/// form is the stored name itself; a name never set shows as empty.
	/// </summary>
	public static void ConvertNameLang(string name, ref string dst)
	{
		dst = name ?? string.Empty;
	}

	/// <summary>Language codes under the names some callers use.</summary>
	public static class Language
	{
		public const eDQ_LANG_CODE japan = eDQ_LANG_CODE.LANG_NIPPON;
	}

	//-------------------------------------------------------------- the system word table

	/// <summary>
	/// The system word table (language file bin_ext/system_word.txt): tab-separated lines, '#'
	/// starts a comment. "ARTICLE - def_singular def_plural indef_consonant indef_vowel
	/// indef_plural" gives the language's articles (a language without articles has no such line);
	/// "kind id singular plural phoneme sex bit1_def" gives a word: kind MONS (a monster, by its
	/// id), ACT, ITEM or WORD (found by its text; id '-'), phoneme V (vowel sound) or C, sex M, F
	/// or N.
	/// </summary>
	const string SYSTEM_WORD_FILE = "bin_ext/system_word.txt";

	const int ARTICLE_DEF_SGL		= 0;
	const int ARTICLE_DEF_PL		= 1;
	const int ARTICLE_INDEF_CONS	= 2;
	const int ARTICLE_INDEF_VOWEL	= 3;
	const int ARTICLE_INDEF_PL		= 4;
	const int ARTICLE_NUM			= 5;

	static System.Collections.Generic.Dictionary<string, WORD_INFO> s_WordByName;
	static System.Collections.Generic.Dictionary<int, WORD_INFO> s_MonsterWord;
	static string[] s_Article;

	static void LoadSystemWord()
	{
		s_WordByName = new System.Collections.Generic.Dictionary<string, WORD_INFO>();
		s_MonsterWord = new System.Collections.Generic.Dictionary<int, WORD_INFO>();
		s_Article = null;
		FileBytePtr buff = (FileBytePtr)BytePtr.Null;
		int size;
		if (!LoadFile2_Lang(SYSTEM_WORD_FILE, ref buff, out size)) {
			return;
		}
		foreach (string raw in buff.GetFileString(size).Split('\n')) {
			string line = raw.TrimEnd('\r');
			if (line.Length == 0 || line[0] == '#') {
				continue;
			}
			string[] col = line.Split('\t');
			if (col[0] == "ARTICLE") {
				s_Article = new string[ARTICLE_NUM];
				for (int i = 0; i < ARTICLE_NUM; i++) {
					s_Article[i] = (2 + i < col.Length) ? col[2 + i] : string.Empty;
				}
				continue;
			}
			WORD_INFO info = new WORD_INFO();
			info.str[(int)eWORD_INFO_STRING.WORD_INFO_STR_SINGULAR] = col[2];
			info.str[(int)eWORD_INFO_STRING.WORD_INFO_STR_PLURAL] = col[3];
			info.phoneme = (col[4] == "V") ? eWORD_INFO_PHONEME_ID.WORD_INFO_PHONEME_VOWEL : eWORD_INFO_PHONEME_ID.WORD_INFO_PHONEME_CONSONANT;
			info.sex = (col[5] == "M") ? eWORD_INFO_SEXID.WORD_INFO_SEX_MAN : (col[5] == "F") ? eWORD_INFO_SEXID.WORD_INFO_SEX_FEMALE : eWORD_INFO_SEXID.WORD_INFO_SEX_NONE;
			info.bit1_def = int.Parse(col[6]);
			if (col[0] == "MONS") {
				s_MonsterWord[int.Parse(col[1])] = info;
			}
			s_WordByName[col[2]] = info;
			s_WordByName[col[3]] = info;
		}
	}

	/// <summary>The word information of a word (in its singular or plural form), or null when the table lacks it.</summary>
	public static WORD_INFO SearchHashWordInfo(string name)
	{
		if (s_WordByName == null) {
			LoadSystemWord();
		}
		WORD_INFO info;
		if (name == null || !s_WordByName.TryGetValue(name, out info)) {
			return null;
		}
		return info;
	}

	/// <summary>
	/// The form of a word with an article: art 0 the indefinite, 1 the definite, 2 none; num above
	/// 1 (or eWORD_INFO_STRING.WORD_INFO_STR_INVALID) the plural. A proper noun (bit1_def 0) and a
	/// language without articles take none. kaku (the German case) changes no form of the
	/// languages the table holds. A word the table lacks is given as it is.
	/// </summary>
	public static void GetSystemWord(out string dst, string name, int art, int num, eWORD_INFO_KAKU_GER kaku)
	{
		WORD_INFO info = SearchHashWordInfo(name);
		if (info == null) {
			dst = name;
			return;
		}
		bool plural = num > 1;
		dst = info.str[plural ? (int)eWORD_INFO_STRING.WORD_INFO_STR_PLURAL : (int)eWORD_INFO_STRING.WORD_INFO_STR_SINGULAR];
		string article = string.Empty;
		if (s_Article != null && info.bit1_def != 0) {
			switch ((eWORD_INFO_ARTICLE)art) {
			case eWORD_INFO_ARTICLE.WORD_INFO_ART_DEF:
				article = s_Article[plural ? ARTICLE_DEF_PL : ARTICLE_DEF_SGL];
				break;
			case eWORD_INFO_ARTICLE.WORD_INFO_ART_INDEF:
				article = plural ? s_Article[ARTICLE_INDEF_PL]
					: s_Article[(info.phoneme == eWORD_INFO_PHONEME_ID.WORD_INFO_PHONEME_VOWEL) ? ARTICLE_INDEF_VOWEL : ARTICLE_INDEF_CONS];
				break;
			}
		}
		if (article.Length > 0) {
			dst = article + " " + dst;
		}
	}

	/// <summary>The name of party member no (the heroes' unit ids are 1000 + no).</summary>
	public static string GetSystemWordPlayerName(int no)
	{
		string name = dq_main.SaveData.UserData.GetName(no);
		return name ?? string.Empty;
	}

	/// <summary>A monster's name from the word table; 0 (and an empty name) when the table lacks it.</summary>
	public static int GetSystemWordMonsterName(out string name, int monster_id)
	{
		if (s_MonsterWord == null) {
			LoadSystemWord();
		}
		WORD_INFO info;
		if (!s_MonsterWord.TryGetValue(monster_id, out info)) {
			name = string.Empty;
			return 0;
		}
		name = info.str[(int)eWORD_INFO_STRING.WORD_INFO_STR_SINGULAR];
		return 1;
	}

	/// <summary>A wandering monster's own name (empty when it has none).</summary>
	public static void GetSystemHaikaiMonsName(out string name, int unique_id)
	{
		place_mons_data.GetHaikaiMonsterName(unique_id, out name);
	}

	/// <summary>An action's name (the action name table).</summary>
	public static string GetSystemActionWord(ACTION_LIST_E action_id)
	{
		return action_name.GetActionNameEx(action_id);
	}

	/// <summary>An item's name with an article and number (as GetSystemWord).</summary>
	public static void GetSystemWordItem(out string dst, int item_no, int art, int num, int kaku)
	{
		string name = string.Empty;
		itemdata.GetItemNameString(item_no, ref name, 0);
		GetSystemWord(out dst, name, art, num, (eWORD_INFO_KAKU_GER)kaku);
	}

	/// <summary>
	/// One of an item, with its article: who 0 to 3 is the member who has it (the definite article
	/// when that is the member's only one, else the indefinite), any other who the indefinite.
	/// </summary>
	public static void MakeItemWordString_SGL(out string dst, int item_no, int who)
	{
		eWORD_INFO_ARTICLE art = eWORD_INFO_ARTICLE.WORD_INFO_ART_INDEF;
		if (0 <= who && who < CUserData.PARTY_NUM && dq_main.SaveData.UserData.CountNumItemNo(who, item_no) <= 1) {
			art = eWORD_INFO_ARTICLE.WORD_INFO_ART_DEF;
		}
		GetSystemWordItem(out dst, item_no, (int)art, 1, (int)eWORD_INFO_KAKU_GER.WIK_SYUKAKU);
	}

	//-------------------------------------------------------------- Korean final sounds

	/// <summary>True when a Hangul syllable ends in a vowel (has no final consonant); other characters as IsVowelId.</summary>
	public static bool IsVowel(char c)
	{
		if (0xAC00 <= c && c <= 0xD7A3) {
			return (c - 0xAC00) % 28 == 0;
		}
		return IsVowelId(c);
	}

	/// <summary>As IsVowel, but a final ㄹ counts as a vowel (the particle 로 follows it).</summary>
	public static bool IsVowelIn(char c)
	{
		if (0xAC00 <= c && c <= 0xD7A3) {
			int final = (c - 0xAC00) % 28;
			return final == 0 || final == 8;
		}
		return IsVowelId(c);
	}

	/// <summary>
	/// True when a Latin letter or a digit, read in Korean, ends in a vowel: all letters but L, M,
	/// N and R (엘, 엠, 엔, 알), and the digits 2, 4, 5 and 9 (이, 사, 오, 구).
	/// </summary>
	public static bool IsVowelId(char c)
	{
		c = char.ToUpper(c);
		if ('A' <= c && c <= 'Z') {
			return c != 'L' && c != 'M' && c != 'N' && c != 'R';
		}
		if ('0' <= c && c <= '9') {
			return c == '2' || c == '4' || c == '5' || c == '9';
		}
		return true;
	}
}
