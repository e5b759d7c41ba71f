/*
 * Holds shared UI colors and turns packed 32-bit color values into Unity colors, then picks a font
 * color from a hit-point ratio. The packed constants are decoded once, while the static fields
 * initialize, through ConvertUnityColor and its clamped byte doubling. GetFontColorByHpRate
 * compares the ratio with the HP_RATE thresholds from the lowest upward and returns the first
 * matching color.
 */
using UnityEngine;

public static class NGUIGlobalSetting
{
	// 色
	public static readonly Color TOUCH_COLOR_WHITE		= new Color( 1.0f, 1.0f, 1.0f );
	public static readonly Color TOUCH_COLOR_RED		= new Color( 1.0f, 0.0f, 0.0f );
	public static readonly Color TOUCH_COLOR_PINK		= new Color( 1.0f, 0.4862745f, 0.5019608f );
	public static readonly Color TOUCH_COLOR_YELLOW		= new Color( 1.0f, 1.0f, 0.0f );
	public static readonly Color TOUCH_COLOR_GREY		= new Color( 0.49803922f, 0.49803922f, 0.49803922f );
	public static readonly Color TOUCH_COLOR_GREEN		= new Color( 0.0f, 1.0f, 0.0f );
	public static readonly Color TOUCH_COLOR_ORANGE		= new Color( 1.0f, 0.7529412f, 0.0f );
	public static readonly Color TOUCH_COLOR_LIGHTBLUE	= new Color( 0.2f, 0.8f, 1.0f );
	// 色と適用するときのＨＰ率
	public static readonly Color COLOR_DEAD				= ConvertUnityColor( 0x80333366 );
	public static readonly Color COLOR_DANGER			= ConvertUnityColor( 0x80324B73 );
	public static readonly Color COLOR_WARNING			= ConvertUnityColor( 0x80326480 );
	/// <summary>
	/// Static fields initialize in textual order, so this copy of TOUCH_COLOR_WHITE only works
	/// because that field is declared above; moved above it, the field would get the default Color
	/// value instead.
	/// </summary>
	public static readonly Color COLOR_DEFAULT			= TOUCH_COLOR_WHITE;

	public static readonly float HP_RATE_DEAD	= 0.00f;
	public static readonly float HP_RATE_DANGER	= 0.08f;
	public static readonly float HP_RATE_WARNING= 0.25f;
	public static readonly float HP_RATE_DEFAULT= 1.00f;
	// アイテム使用時の色
	public static readonly Color COLOR_VALID_USE		= TOUCH_COLOR_WHITE;
	public static readonly Color COLOR_INVALID_USE		= TOUCH_COLOR_GREY;
	// 装備に使用する色
	public static readonly Color COLOR_EQUIPMENT_TARGET	= TOUCH_COLOR_LIGHTBLUE;
	public static readonly Color COLOR_EQUIPMENT_DEFAULT= TOUCH_COLOR_WHITE;

	/// <summary>
	/// Widens the byte to uint so the product cannot wrap, then clamps to 255; for example 100 * 2
	/// gives 200, while 200 * 2 gives 400, which becomes 255.
	/// </summary>
	static private byte MultipleByte( byte num, uint mul )
	{
		uint u32Num = num;
		u32Num *= mul;
		if( 255 < u32Num )
		{
			u32Num = 255;
		}
		return (byte)u32Num;
	}
	
	
	/// <summary>
	/// Reads red from the lowest byte, then green, then blue, with alpha in the top byte; for
	/// example 0x40102080 gives r=128, g=32, b=16, a=64, which doubling turns into 255 (clamped),
	/// 64, 32 and 128 before dividing by 255.
	/// </summary>
	public static Color ConvertUnityColor( uint color )
	{
		RGBAQ_TYPE aqRgba = new RGBAQ_TYPE();
		// 16進数を10進数にして色に変換
		aqRgba.r = (byte)(( color & 0x000000FF )      );
		aqRgba.g = (byte)(( color & 0x0000FF00 ) >> 8 );
		aqRgba.b = (byte)(( color & 0x00FF0000 ) >> 16);
		aqRgba.a = (byte)(( color & 0xFF000000 ) >> 24);
		
		// 新色と以前の色はガンマ値が違うので補正
		aqRgba.r = MultipleByte( aqRgba.r, 2 );
		aqRgba.g = MultipleByte( aqRgba.g, 2 );
		aqRgba.b = MultipleByte( aqRgba.b, 2 );
		aqRgba.a = MultipleByte( aqRgba.a, 2 );
		
		return new Color( aqRgba.r / 255.0f, aqRgba.g / 255.0f, aqRgba.b / 255.0f, aqRgba.a / 255.0f);
	}


	/// <summary>
	/// Checks run from the lowest threshold up with &lt;=, so a rate of exactly 0.08 gives
	/// COLOR_DANGER, 0.1 gives COLOR_WARNING, anything above 0.25 gives COLOR_DEFAULT, and negative
	/// rates give COLOR_DEAD.
	/// </summary>
	public static Color GetFontColorByHpRate( float rate )
	{
		if(      rate <= NGUIGlobalSetting.HP_RATE_DEAD    ) { return NGUIGlobalSetting.COLOR_DEAD;    }
		else if( rate <= NGUIGlobalSetting.HP_RATE_DANGER  ) { return NGUIGlobalSetting.COLOR_DANGER;  }
		else if( rate <= NGUIGlobalSetting.HP_RATE_WARNING ) { return NGUIGlobalSetting.COLOR_WARNING; }
		
		return NGUIGlobalSetting.COLOR_DEFAULT;
	}

}
