/*
 * Turns bracketed escape sequences in dialogue text into accented letters and symbols when the
 * language is not Japanese. Japanese text and text without any '<' are returned unchanged. The
 * replacements run one after another over the whole string, each on the result of the previous
 * one.
 */
using System;
using JsonFx.Json;
using JsonFx.Serialization.Resolvers;

public static class TextReplacer
{
	/// <summary>
	/// 外字の記法を置き換えする(ドラクエ11セリフ文法)
	/// </summary>
	/// <returns>The gaiji.</returns>
	/// <param name="text">Text.</param>
	public static string ReplaceGaiji( string text )
	{
		// For non-Japanese languages, text must not be null, because IndexOf is called on it. The
		// test for '<' lets plain text skip about eighty Replace passes. No tag appears inside
		// another tag, so the order of the passes does not change the result: "<9>" cannot match
		// inside "<99>", nor "<.|>" inside "<.|.|>". Example: "Caf<'e> <66>ok<99>" becomes "Café
		// “ok”". Both "<music>" and "<.|>" give the same note sign, "<plus>" and "<equal>" give
		// full-width signs, and "<1>" gives a plain apostrophe while "<9>" gives a curly one.
		if (lang_func.GetLanguageCode () != eDQ_LANG_CODE.LANG_NIPPON &&
		    text.IndexOf ("<") != -1) {
			// Ä
			text = text.Replace ("<:A>", "Ä");
			// Ë
			text = text.Replace ("<:E>", "Ë");
			// Ï
			text = text.Replace ("<:I>", "Ï");
			// Ö
			text = text.Replace ("<:O>", "Ö");
			// Ü
			text = text.Replace ("<:U>", "Ü");

			// ä
			text = text.Replace ("<:a>", "ä");
			// ë
			text = text.Replace ("<:e>", "ë");
			// ï
			text = text.Replace ("<:i>", "ï");
			// ö
			text = text.Replace ("<:o>", "ö");
			// ü
			text = text.Replace ("<:u>", "ü");

			// À
			text = text.Replace ("<`A>", "À");
			// Á
			text = text.Replace ("<'A>", "Á");
			// Â
			text = text.Replace ("<^A>", "Â");
			// È
			text = text.Replace ("<`E>", "È");
			// É
			text = text.Replace ("<'E>", "É");
			// Ê
			text = text.Replace ("<^E>", "Ê");
			// Ì
			text = text.Replace ("<`I>", "Ì");
			// Í
			text = text.Replace ("<'I>", "Í");
			// Î
			text = text.Replace ("<^I>", "Î");
			// Ò
			text = text.Replace ("<`O>", "Ò");
			// Ó
			text = text.Replace ("<'O>", "Ó");
			// Ô
			text = text.Replace ("<^O>", "Ô");
			// Ù
			text = text.Replace ("<`U>", "Ù");
			// Ú
			text = text.Replace ("<'U>", "Ú");
			// Û
			text = text.Replace ("<^U>", "Û");

			// à
			text = text.Replace ("<`a>", "à");
			// á
			text = text.Replace ("<'a>", "á");
			// â
			text = text.Replace ("<^a>", "â");
			// è
			text = text.Replace ("<`e>", "è");
			// é
			text = text.Replace ("<'e>", "é");
			// ê
			text = text.Replace ("<^e>", "ê");
			// ì
			text = text.Replace ("<`i>", "ì");
			// í
			text = text.Replace ("<'i>", "í");
			// î
			text = text.Replace ("<^i>", "î");
			// ò
			text = text.Replace ("<`o>", "ò");
			// ó
			text = text.Replace ("<'o>", "ó");
			// ô
			text = text.Replace ("<^o>", "ô");
			// ù
			text = text.Replace ("<`u>", "ù");
			// ú
			text = text.Replace ("<'u>", "ú");
			// û
			text = text.Replace ("<^u>", "û");

			// Œ
			text = text.Replace ("<OE>", "Œ");
			// œ
			text = text.Replace ("<oe>", "œ");
			// Ç
			text = text.Replace ("<,C>", "Ç");
			// ç
			text = text.Replace ("<,c>", "ç");
			// Ñ
			text = text.Replace ("<~N>", "Ñ");
			// ñ
			text = text.Replace ("<~n>", "ñ");
			// Õ
			text = text.Replace ("<~O>", "Õ");
			// õ
			text = text.Replace ("<~o>", "õ");

			// ¤
			text = text.Replace ("<:>", "¤");
			// ’
			text = text.Replace ("<9>", "’");
			// ‘
			text = text.Replace ("<6>", "‘");
			// ”
			text = text.Replace ("<99>", "”");
			// “
			text = text.Replace ("<66>", "“");
			// !
			text = text.Replace ("<!>", "!");
			// ?
			text = text.Replace ("<?>", "?");
            // ♪
			text = text.Replace ("<music>", "♪");

            // '
            text = text.Replace("<1>", "'" );
			// +
			text = text.Replace ("<plus>", "＋");
			// -
			text = text.Replace ("<->", "-");
			// =
			text = text.Replace ("<equal>", "＝");
			// °
			text = text.Replace ("<degree>", "°");
			// ←
			text = text.Replace ("<l_arrow>", "←");
			// →
			text = text.Replace ("<r_arrow>", "→");
			// ↓
			text = text.Replace ("<d_arrow>", "↓");
			// ★
			text = text.Replace ("<blackstar>", "★");
			// 〜
			text = text.Replace ("<tilde>", "〜");
			// ♪
			text = text.Replace ("<.|>", "♪");
			// ♬
			text = text.Replace ("<.|.|>", "♬");
			// ●
			text = text.Replace ("<blkcircle>", "●");
			// ▼
			text = text.Replace ("<invblktriangle>", "▼");
			// Ⓡ
			text = text.Replace ("<maru_R>", "Ⓡ");
			// –
			text = text.Replace ("<endash>", "–");

		}
		// Tags that are not listed, or are written wrongly, stay in the text unchanged.
		return text;
	}
}
