/*
 * Loads a revision string from a settings file through a tag handler, and ToString returns it.
 */
using UnityEngine;

public static class SVNRevision
{
	static private string version;
	
	public static void Load( )
	{
		SPI_TAG_PARAM[] spiTagParams = new SPI_TAG_PARAM[] 
		{ 
			new SPI_TAG_PARAM( "SVN_REVISION", SVN_REVISION ),
		};
		
		DebugSetting.Load( "SVNRevision.txt", spiTagParams );
	}
	
	public static new string ToString( )
	{
		// Stays null until the SVN_REVISION handler has run.
		return version;
	}
	
	private static int SVN_REVISION( SPI_STACK st, int n )
	{
		// The post-increment passes st before advancing it.
		version = strinput.spiGetStackString(st++);
		return 0;
		
	}
}
