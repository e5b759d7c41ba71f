public enum eWORD_INFO_PHONEME_ID
{
	WORD_INFO_PHONEME_VOWEL,		// am 付が必要			// 母音
	WORD_INFO_PHONEME_CONSONANT,	// a  付が必要			// 子音
	WORD_INFO_PHONEME_NONE,
};

public enum eWORD_INFO_SEXID
{
	WORD_INFO_SEX_MAN,
	WORD_INFO_SEX_FEMALE,
	WORD_INFO_SEX_NONE,
};

// 接頭辞の文字列
public enum eWORD_INFO_STRING
{
	WORD_INFO_STR_SINGULAR,		// 単数
	WORD_INFO_STR_PLURAL,		// 複数

	/// <summary>
	/// MAX counts the regular tags, so it is 2; INVALID comes after it.
	/// </summary>
	WORD_INFO_STR_MAX,			// 通常タグの種類数
	WORD_INFO_STR_INVALID,		// invalid
								// 格変化の内部タグの文字数分テーブル拡張
};

// 冠詞の種類 
public enum eWORD_INFO_ARTICLE
{
	WORD_INFO_ART_INDEF,		// 不定冠詞英語でいうAとかanとか
	WORD_INFO_ART_DEF,			// 定冠詞		英語でいうtheとか
	WORD_INFO_ART_NONE,			// 冠詞なし、1単語で喋る処理
};

//[AI]単語の格変化情報
//新規作成	TEXTでは＜のぞく12と1つのヌルタグ＞06/09/01
public enum eWORD_INFO_KAKU_GER
{
	/// <summary>
	/// Case order is nominative, genitive, dative, accusative, from 0 to 3.
	/// </summary>
	WIK_SYUKAKU,				//主格⇒「〜は」
	WIK_ZOKUKAKU,				//属格⇒「〜の」
	WIK_YOKAKU,					//与格⇒「〜に」
	WIK_TAIKAKU,				//対格⇒「〜を」
};
