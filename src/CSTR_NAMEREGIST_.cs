/*
 * Collects a name typed one character at a time from on-screen buttons and stores it in save data.
 * mStrBuff holds the text. Three lists hold, per character position, the pressed button index, the
 * type the character was entered with (base) and its current type, so the last entry of each list
 * belongs to the last character. mStrKataBuff grows only when a katakana form is supplied. AddStr
 * and DeleteStr change all of these together, ChangeTypeStr swaps the last character between two
 * forms, and DeciedeName writes the text out.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class CSTR_NAMEREGIST_
{
	/// <summary>
	/// Limit checked by IsInputMax and padded to by GetStrAndAsterisk; left at zero, IsInputMax is
	/// true from the start.
	/// </summary>
	public int mnMaxLength;
	StringBuilder mStrBuff = new StringBuilder();
	StringBuilder mStrKataBuff = new StringBuilder();
	List<int> mBtnIndexList = new List<int>();
	/// <summary>
	/// ChangeTypeStr reads this to restore a character and never changes it; mCTypeList is the copy
	/// it rewrites.
	/// </summary>
	List<eCharaType> mCTypeListBase = new List<eCharaType>();
	List<eCharaType> mCTypeList = new List<eCharaType>();
	
	public CSTR_NAMEREGIST_( )
	{
	}
	
	public enum eCharaType
	{
		NONE,
		DEFAULT_HIRA,
		DEFAULT_KATA,
		SMALL,
		DAKU,
		HANDAKU,
	};
	
	public void InitInName( )
	{
	}
	/// <summary>
	/// Modes other than Player and MonsterTeam write nothing; for MonsterTeam,
	/// dq_menu.DQCmdArg.initvol[1] is passed as SetTeamName's first argument.
	/// </summary>
	public void DeciedeName( iNameInputWindow.eMode eMode )
	{
		switch( eMode )
		{
		case iNameInputWindow.eMode.Player:
			dq_main.SaveData.UserData.PlayerName = mStrBuff.ToString();
			break;
		case iNameInputWindow.eMode.MonsterTeam:
			dq_main.SaveData.MonsterTeam.SetTeamName( dq_menu.DQCmdArg.initvol[1], mStrBuff.ToString() );
			break;
		}
	}
	
	public void Clear( )
	{
		mStrBuff.Remove( 0, mStrBuff.Length );
		mStrKataBuff.Remove( 0, mStrKataBuff.Length );
		mBtnIndexList.Clear();
		mCTypeListBase.Clear();
		mCTypeList.Clear();
		// TrimExcess drops the lists' spare capacity as well as their contents.
		mBtnIndexList.TrimExcess();
		mCTypeListBase.TrimExcess();
		mCTypeList.TrimExcess();
	}
	
	public bool IsInputNone( )
	{
		if( mStrBuff.Length == 0 )
		{
			return true;
		}
		return false;
	}
	
	public bool IsInputMax( )
	{
		if( mStrBuff.Length >= mnMaxLength )
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// A full buffer loses its last character first, so the new one replaces it: with mnMaxLength 4
	/// and "abcd", adding "e" gives "abce". The lists stay aligned with mStrBuff positions only
	/// while each str is one character.
	/// </summary>
	public void AddStr( string str, int btn_index, eCharaType type, string katakana_str=null )
	{
		if( IsInputMax( ) == true )
		{
			DeleteStr();
		}
		mStrBuff.Append( str );
		if( katakana_str != null )
		{
			mStrKataBuff.Append( katakana_str );
		}
		mBtnIndexList.Add( btn_index );
		mCTypeListBase.Add( type );
		mCTypeList.Add( type );
	}
	
	/// <summary>
	/// No effect on an empty buffer. The katakana buffer is trimmed only when it is exactly as long
	/// as mStrBuff, since it falls behind whenever katakana_str was omitted.
	/// </summary>
	public void DeleteStr( )
	{
		int	len = mStrBuff.Length;
		if( len > 0 )
		{
			int		last_index = len - 1;
			char[]	last_char = new char[2];
			mStrBuff.CopyTo( last_index, last_char, 0, 1 );
			mStrBuff.Remove( last_index, 1 );
			if( mStrKataBuff.Length - 1 == last_index )
			{
				mStrKataBuff.Remove( last_index, 1 );
			}
			mBtnIndexList.RemoveAt( last_index );
			mCTypeListBase.RemoveAt( last_index );
			mCTypeList.RemoveAt( last_index );
		}
	}
	
	/// <summary>
	/// Returns -1 when nothing has been entered.
	/// </summary>
	public int GetLastStrBtnIndex( )
	{
		int	rtn = -1;
		int	len = mStrBuff.Length;
		if( len > 0 )
		{
			int		last_index = len - 1;
			rtn = mBtnIndexList[last_index];
		}
		return rtn;
	}
	
	public eCharaType GetLastStrCharaTypeBase( )
	{
		// Empty input reports DEFAULT_HIRA.
		eCharaType	rtn = eCharaType.DEFAULT_HIRA;
		
		int	len = mStrBuff.Length;
		if( len > 0 )
		{
			int		last_index = len - 1;
			rtn = mCTypeListBase[last_index];
		}
		return rtn;
	}
	
	/// <summary>
	/// Toggles the last character: if its current type differs from change_type it becomes
	/// change_str with change_type, otherwise it returns to default_str with its base type. With
	/// base DEFAULT_HIRA and change_type DAKU, one call gives change_str and DAKU, and an identical
	/// second call gives default_str and DEFAULT_HIRA. A null change_str or empty buffer changes
	/// nothing, and button indexes are never touched.
	/// </summary>
	public void ChangeTypeStr( string default_str, string change_str, eCharaType change_type, string default_kata_str=null, string katakana_str=null )
	{
		if( change_str == null )
		{
			return;
		}
		
		int	len = mStrBuff.Length;
		if( len > 0 )
		{
			int	last_index = len - 1;
			if( mCTypeList[last_index] != change_type )
			{
				mStrBuff.Remove( last_index, 1 );
				if( mStrKataBuff.Length - 1 == last_index && katakana_str != null )
				{
					mStrKataBuff.Remove( last_index, 1 );
				}
				mCTypeList.RemoveAt( last_index );
				
				mStrBuff.Append( change_str );
				if( katakana_str != null )
				{
					mStrKataBuff.Append( katakana_str );
				}
				mCTypeList.Add( change_type );
			}
			else
			{
				mStrBuff.Remove( last_index, 1 );
				// Even when reverting, the katakana character is removed only if katakana_str, not
				// default_kata_str, is non-null.
				if( mStrKataBuff.Length - 1 == last_index && katakana_str != null )
				{
					mStrKataBuff.Remove( last_index, 1 );
				}
				mCTypeList.RemoveAt( last_index );

				mStrBuff.Append( default_str );
				if( default_kata_str != null )
				{
					mStrKataBuff.Append( default_kata_str );
				}
				mCTypeList.Add( mCTypeListBase[last_index] );
			}
		}
	}
	
	public void GetStr( ref string str )
	{
		str = mStrBuff.ToString();
	}
	
	public void GetKatakanaStr( ref string str )
	{
		str = mStrKataBuff.ToString();
	}
	
	/// <summary>
	/// Pads to mnMaxLength with "*" for byte_num 1 or a full-width asterisk for 2; other values
	/// append null, which adds nothing. With mnMaxLength 4, "ab" and byte_num 1, the result is
	/// "ab**".
	/// </summary>
	public void GetStrAndAsterisk( ref string str, int byte_num )
	{
		StringBuilder	build = new StringBuilder();
		string	str_j = mStrBuff.ToString();
		build.Append( str_j );
		int	index = mStrBuff.Length;
		string	asterisk = null;
		switch( byte_num )
		{
		case 1:
			asterisk = "*";
			break;
		case 2:
			asterisk = "＊";
			break;
		default:
			break;
		}
		for( ; index < mnMaxLength; index++ )
		{
			build.Append( asterisk );
		}
		str = build.ToString();
	}
	
	/// <summary>
	/// Only JAPANESE and ALPHABET count characters; any other mode gives 0.
	/// </summary>
	public int GetInputNum( iNameInputWindow.eInputLangMode lang_mode )
	{
		int	rtn = 0;
		switch( lang_mode )
		{
		case iNameInputWindow.eInputLangMode.JAPANESE:
		case iNameInputWindow.eInputLangMode.ALPHABET:
			rtn = mStrBuff.Length;
			break;
		default:
			break;
		}
		return rtn;
	}
};
