/*
 * Holds per-language label scale and line width settings on an NGUI component, with one Param per
 * language code, and exposes the one for the current language. The language code is static and
 * shared by every instance. TouchGUILocalization.ChangeLanguage sets it, and currentParam uses it
 * as an index into _params, so it must be below the array length, which is 10 after construction.
 */
using System;
using UnityEngine;

[AddComponentMenu("NGUI/CALLETIA/UILocalizeParams")]
public class TouchGUILocalizeParams : MonoBehaviour
{
	public Param[] _params;		// メモ: 最初から10こ用意している
	private static int _languageCode = 0;

	public TouchGUILocalizeParams()
	{
		_params = new Param[10];
		for (int i = 0; i < _params.Length; i++)
		{
			_params[i] = new Param();
		}
		for (int i = 0; i < _params.Length; i++)
		{
			// Each name is copied from LANG_TRIGRAPH by position, so that table needs at least 10
			// entries.
			_params[i].langName = xglobal.LANG_TRIGRAPH[i];
		}

		// 使用しない言語の印
		_params[0].langName = "DUMMY (no use)";
		// Entry 0 is renamed outright, while entries 2, 4 and 5 keep their trigraph with a suffix
		// added.
		_params[2].langName += " (no use)";
		_params[4].langName += " (no use)";
		_params[5].langName += " (no use)";

		// Language 6 keeps both label scale and line width unchanged; the other entries keep the
		// defaults, which are AutoAdjust scale and unchanged width.
		_params[6].labelScaleSetting = LabelScaleSetting.NoChange;
		_params[6].lineWidthSetting = LineWidthSetting.NoChange;
	}

	/// <summary>
	/// Gets the current language code.（メモ・現在の言語）
	/// </summary>
	public static int languageCode
	{
		get
		{
			return _languageCode;
		}
		set
		{
			_languageCode = value;
		}
	}

	/// <summary>
	/// Gets the parameter of the current language.
	/// </summary>
	public Param currentParam
	{
		get
		{
			return this._params[languageCode];
		}
	}
	
	/// <summary>
	/// Localization parameter.
	/// </summary>
	[Serializable]
	public class Param
	{
		[HideInInspector]
		public string langName;	// 三文字略号のほう
		public LabelScaleSetting labelScaleSetting = LabelScaleSetting.AutoAdjust;
		public float labelScale;
		public LineWidthSetting lineWidthSetting = LineWidthSetting.NoChange;
		public int lineWidth;
	}

	public enum LabelScaleSetting
	{
		AutoAdjust,			//!< オートでサイズ調整
		NoChange,			//!< 無処理
		Manual,				//!< マニュアルで(param.labelScale)
		TakeOver,			//!< labesScaleSettingの変更をそれよりも下の言語へ伝播する
	}

	public enum LineWidthSetting
	{
		NoChange,			//!< 無処理
		Manual,				//!< マニュアルで(localizeParam.lineWidth)
	}
}
