/// <summary>
/// Which part of the world the guide map opens on (fldcmd_item.drive_world_map_info, handed to
/// guidmap.InitGuidMap): the whole world.
/// </summary>
public enum GUID_SUBI
{
	GUID_SUBI_WORLD = 0,
}
