/// <summary>
/// Map state of a save: map-part switches, picked-up drops, navigation map pieces, visited maps
/// and met encounter areas, 32 flags per word. Sizes follow CDqSaveData's ranges: 128 parts,
/// navi and areas, 64 drops, maps 1 to 639.
/// </summary>
[System.Serializable]
public class MAP_FLAG_INFO
{
	public uint[] PartsOnOffFlag	= new uint[4];
	public uint[] drop_iflag		= new uint[2];
	public uint[] navi_map_flag		= new uint[4];
	public uint[] wmap_bit_data		= new uint[20];
	public uint[] area_cord			= new uint[4];

	public void ZeroClear()
	{
		Conversion.ZeroClear(PartsOnOffFlag);
		Conversion.ZeroClear(drop_iflag);
		Conversion.ZeroClear(navi_map_flag);
		Conversion.ZeroClear(wmap_bit_data);
		Conversion.ZeroClear(area_cord);
	}

	public void CopyTo(MAP_FLAG_INFO other)
	{
		PartsOnOffFlag.CopyTo(other.PartsOnOffFlag, 0);
		drop_iflag.CopyTo(other.drop_iflag, 0);
		navi_map_flag.CopyTo(other.navi_map_flag, 0);
		wmap_bit_data.CopyTo(other.wmap_bit_data, 0);
		area_cord.CopyTo(other.area_cord, 0);
	}
}
