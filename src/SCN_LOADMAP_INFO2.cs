/// <summary>
/// What the scene asks to load as a map: the map's folder and file name.
/// </summary>
public class SCN_LOADMAP_INFO2
{
	public class FILE_INFO
	{
		public string path = string.Empty;
		public string fname = string.Empty;
	}

	public FILE_INFO file_info = new FILE_INFO();
}
