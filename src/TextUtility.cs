/*
 * Measures NGUI label text in scaled units and finds where it wraps. Width and height are the
 * label font's printed size multiplied by the label's local scale. The wrapping helpers build on
 * the width measure.
 */
using System;
using JsonFx.Json;
using JsonFx.Serialization.Resolvers;

using UnityEngine;

public static class TextUtility
{
	static public float GetTextWidth( UILabel label )
	{
		return GetTextWidth( label, label.text );
	}
	
	
	static public float GetTextWidth( UILabel label, char c )
	{
		return GetTextWidth( label, c.ToString() );
	}
	
	
	static public float GetTextWidth( UILabel label,string str )
	{
		float scale = label.transform.localScale.x;
		float length = label.font.CalculatePrintedSize(str,label.supportEncoding,label.symbolStyle).x;
		return length * scale;
	}
	
	
	static public float GetTextHeight( UILabel label )
	{
		return GetTextHeight( label, label.text );
	}
	
	
	static public float GetTextHeight( UILabel label,char c)
	{
		return GetTextHeight(label, c.ToString());
	}
	
	
	static public float GetTextHeight(UILabel label, string str)
	{
		float scale = label.transform.localScale.y;
		float height = label.font.CalculatePrintedSize(str, label.supportEncoding, label.symbolStyle).y;
		return height * scale;
	}

	
	/// <summary>
	/// Adds the widths of single characters and returns the prefix before the character that
	/// reaches lineWidth; with lineWidth 100 and characters 30 wide each, the sums are 30, 60, 90
	/// and 120, so the first three characters are returned.
	/// </summary>
	static public string GetStringFitsInLineWidth(UILabel label, string str)
	{
		float width = 0.0f;
		for (int i = 0; i < str.Length; ++i)
		{
			width += GetTextWidth(label, str[i]);
			if (label.lineWidth <= width)
			{
				return str.Substring(0, i);
			}
		}
		return str;
	}
	
	
	static public Vector2 GetRelativeDispPos(UILabel label, string str)
	{
		float width = GetTextWidth(label, str);
		// loop is the number of full lines, for example 250 / 100 gives 2; each pass removes one
		// line-fitting prefix, and the result is the remainder's width and loop times the line
		// height.
		int loop = 	(int)( width / label.lineWidth );
		
		for(int i = 0; i < loop; i++)
		{
			str = str.Replace(GetStringFitsInLineWidth(label,str), string.Empty );
		}
		return new Vector2( GetTextWidth(label, str), loop * GetTextHeight(label, str));
	}
}
