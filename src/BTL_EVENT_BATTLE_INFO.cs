/// <summary>
/// The camera of one event battle: the tile number the event battle is set on, and the camera
/// commands for the rounds and for the way into the battle.
/// </summary>
public class BTL_EVENT_BATTLE_INFO : CppClass
{
	public	int		tile_no;		// タイル番号.
	public	int		cam_cmd;		// カメラコマンド.
	public	int		cam_btl_in;		// 戦闘入りカメラコマンド.

	public BTL_EVENT_BATTLE_INFO()
	{
	}

	/*
	 *	ロード (12 bytes: i32 tile_no, cam_cmd, cam_btl_in).
	 */
	public void Load( ref BytePtr rawData )
	{
		tile_no		= rawData.GetInt32();
		cam_cmd		= rawData.GetInt32();
		cam_btl_in	= rawData.GetInt32();
	}
}
