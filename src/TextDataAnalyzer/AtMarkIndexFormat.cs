/*
 * Splits text into blocks, each started by an "@number" marker line and holding the lines after
 * it, until a marker of 999 ends reading. Exec fills the list that GetElement and GetElementNum
 * then read.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace TextDataAnalyzer {
	public class AtMarkIndexFormat {
		public class Element {
			public List<string>	lines	= new List<string>();
			public int			index	= -1;
		}
		private List<Element>	mElementList;

		public AtMarkIndexFormat() {
		}
		
		public Element GetElement( int no ) {
			if( no < 0 || no >= mElementList.Count ) { return( null ); }
			return( mElementList[no] );
		}
		
		public int GetElementNum() {
			// -1 means Exec has not run yet, which is distinct from 0 blocks found.
			if( mElementList == null ) { return( -1 ); }
			return( mElementList.Count );
		}

		public bool Exec( string allText ) {
			mElementList = new List<Element>();

			string[] rd		= new string[]{ "\r\n", "\r", "\n"};
			string[] rows	= allText.Split( rd, System.StringSplitOptions.None );

			Element   side_ref = null;
			
			foreach( string origBuf in rows ) {
				// コメント行を除去
				int comment = origBuf.IndexOf( "//" );
				// The comment is cut only for marker detection; content lines are stored from
				// origBuf with any comment kept.
				string buf = ( comment < 0 ) ? origBuf : origBuf.Substring( 0, comment );

				// A lone "@" does not match, since at least one character must follow it, so it is
				// stored as content.
				Match result = Regex.Match( buf, "@.+" );
				if( result.Success ) {
					// Every "@" is removed, so "@12" parses as 12; text that is not then an
					// unsigned 16-bit number makes Parse throw.
					buf = buf.Replace( "@", string.Empty );
					ushort	value_u16 =  ushort.Parse( buf );
					if( value_u16 == (ushort)999 ) {
						// 追加出来てないやつが残ってたら追加
						if( side_ref != null ) {
							mElementList.Add( side_ref );
						}
						// Example: "@1\na\n@2\nb\n@999" yields block 1 with ["a"] and block 2 with
						// ["b"], and returns true.
						return( true );											// ★★★読み込み終了★★★
					}
					// 追加出来てないやつが残ってたら追加
					if( side_ref != null ) {
						mElementList.Add( side_ref );
					}
					// 次のブロック
					side_ref		= new Element();
					side_ref.index	= value_u16;
				}
				else if( side_ref != null ) {
					side_ref.lines.Add( origBuf );
				}
			}

			// Without a 999 marker the pending last block is never added.
			return( false );															// ★★★読み込み途中★★★
		}
	}
}
