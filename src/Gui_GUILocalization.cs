/*
 * Picks the NGUI font and atlas resources for the current language and exposes them through a
 * static wrapper. The wrapper starts loading them, reports when both have loaded, unloads them,
 * and redirects an existing font to the localized one. Both paths are worked out from the language
 * code on every call, so Load, IsLoadEnd and Unload address whichever language is current at that
 * moment. Replace should follow a completed load, because the font getter fetches the loaded
 * prefab the first time it is used.
 */
using System;
using UnityEngine;

// フォントのみ
public class FontLocalization
{
	UIFont _font;

	/// <summary>
	/// The font is cached on the first get, so a later language change does not swap it. The
	/// substitution character is also set only on that first fetch.
	/// </summary>
	UIFont font {
		get {
			if (_font == null)
			{
				GameObject fontRoot = NGUIResource.Instance.GetPrefabResource(GetFontPath());
				_font = fontRoot.GetComponent<UIFont>();

				// メモ：置き換え文字設定。
				_font.substitution = '\u25A0';
			}
			Debug.Assert(_font != null);
			return _font;
		}
	}

	public void Load()
	{
		NGUIResource.Instance.Load(GetAtlasPath());
		NGUIResource.Instance.Load(GetFontPath());
	}

	public bool IsLoadEnd()
	{
		return (NGUIResource.Instance.IsLoaded(GetAtlasPath()) && NGUIResource.Instance.IsLoaded(GetFontPath()));
	}

	public void Unload()
	{
		NGUIResource.Instance.Unload(GetAtlasPath());
		NGUIResource.Instance.Unload(GetFontPath());
	}

	public void Replace(UIFont origFont)
	{
		origFont.replacement = font;
	}

	//　フォントアトラス情報セット
	private string GetAtlasPath()
	{
		eDQ_LANG_CODE langC;
		
		langC = lang_func.GetLanguageCode();

		// Only KAN, HAN and KOR have their own atlas; every other language code, Japanese
		// included, falls back to the JPN resources.
		switch (langC) {
		case eDQ_LANG_CODE.LANG_KAN:		return "NGUI/FontX32_KAN_Atlas";
		case eDQ_LANG_CODE.LANG_HAN: 		return "NGUI/FontX32_HAN_Atlas";
		case eDQ_LANG_CODE.LANG_KOR:	    return "NGUI/FontX32_KOR_Atlas";
		default:							return "NGUI/FontX32_JPN_Atlas";
		}
	}
	
	//　フォントネーム情報セット
	private string GetFontPath()
	{
		eDQ_LANG_CODE langC;

		langC = lang_func.GetLanguageCode(); 

		switch (langC)
		{
		case eDQ_LANG_CODE.LANG_KAN:		return "NGUI/FontX32_KAN_Font";
		case eDQ_LANG_CODE.LANG_HAN: 		return "NGUI/FontX32_HAN_Font";
		case eDQ_LANG_CODE.LANG_KOR:	    return "NGUI/FontX32_KOR_Font";
		default:							return "NGUI/FontX32_JPN_Font";
		}
	}
}

//　基底クラス
public static class TouchGUILocalization
{
	static FontLocalization _fontLocalization = new FontLocalization();

	// 言語変更によるローカライズ対応
	public static void ChangeLanguage(eDQ_LANG_CODE langCode)
	{
		Localization localization = Localization.instance;
		// The language code indexes LANG_TRIGRAPH directly, and the same number is stored for
		// TouchGUILocalizeParams, which uses it to choose its per-language Param.
		localization.currentLanguage = xglobal.LANG_TRIGRAPH[(int)langCode];
		TouchGUILocalizeParams.languageCode = (int)langCode;
	}

	public static void LoadAsyncFont()
	{
		_fontLocalization.Load();
	}

	public static bool IsFontLoadEnd()
	{
		return _fontLocalization.IsLoadEnd();
	}

	public static void UnloadFont()
	{
		_fontLocalization.Unload();
	}

	public static void ReplaceFont(UIFont origFont)
	{
		Debug.Assert(origFont != null);
		_fontLocalization.Replace(origFont);
	}
}
