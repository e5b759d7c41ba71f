/// <summary>
/// The data of one block of a block map, handed to the map built for it (iUnityMap.InitBlock).
/// Its contents are read by the field code, which is not part of this project.
/// </summary>
public class FLD_BLOCK_DATA
{
}
