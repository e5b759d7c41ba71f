/// <summary>
/// The event battle the field's event asked for: its tile (which event battle), its kind, the
/// field angle it is fought at and its values (val[0] is the monster team of a battle-load fight).
/// </summary>
public class EV_BTL_INFO_SET
{
	public EV_BTL tile_no = EV_BTL.EV_BTL_NONE;
	public EVBTL btl_type = EVBTL.EVBTL_NORMAL;
	public float map_angle;
	public int[] val = new int[4];
}
