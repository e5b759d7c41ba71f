/// <summary>
/// The layers of the old menu's drawn parts a parts table is added on
/// (CMenuPartsGroupManager.SetIndexEntry): EXT, the layer the field menu's categories add their
/// parts on over the main command row.
/// </summary>
public enum eMPARTS_LAYER
{
	MPTS_LAYER_EXT = 1,
}
