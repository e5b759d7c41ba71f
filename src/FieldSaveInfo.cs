using System.Collections.Generic;

/// <summary>
/// What a save slot shows of where it was made: the name of the map, from
/// Data/param/map_name.txt (tab-separated: map number, name; '#' starts a comment line).
/// </summary>
public static class FieldSaveInfo
{
	const string FILE_NAME = "param/map_name.txt";

	static Dictionary<int, string>	_names;

	/// <summary>The name of a map; empty for a map the table lacks.</summary>
	public static string GetSaveMapName( int map_no )
	{
		if( _names == null ){
			_names = new Dictionary<int, string>();
			FileBytePtr buff = null;
			int size;
			if( @file.LoadFile2( FILE_NAME, ref buff, out size ) ){
				foreach( string raw in buff.GetFileString( size ).Split( '\n' ) ){
					string line = raw.TrimEnd( '\r' );
					if( line.Length == 0 || line[0] == '#' ){
						continue;
					}
					string[] col = line.Split( '\t' );
					_names[int.Parse( col[0] )] = col[1];
				}
			}
			else{
				Debug.LogError( "FieldSaveInfo: no map name table " + FILE_NAME );
			}
		}
		string name;
		return _names.TryGetValue( map_no, out name ) ? name : string.Empty;
	}
}
