using System.Collections.Generic;

/// <summary>
/// Resume data of a suspend save: where map objects stood and which function points were shown,
/// each found by number or label within a scene.
/// </summary>
[System.Serializable]
public class CSuspendData
{
	[System.Serializable]
	public class EOH_POS
	{
		public int		obj_id;
		public string	label_name;
		public string	scene_label;
		public float	x, y, z;
	}

	[System.Serializable]
	public class FUNC_POINT
	{
		public int		func_id;
		public string	label_name;
		public string	scene_label;
		public bool		is_show;
	}

	public List<EOH_POS>	eoh_pos		= new List<EOH_POS>();
	public List<FUNC_POINT>	func_point	= new List<FUNC_POINT>();

	public void Initialize()
	{
		eoh_pos.Clear();
		func_point.Clear();
	}

	public void CopyTo(CSuspendData other)
	{
		other.eoh_pos.Clear();
		foreach (EOH_POS p in eoh_pos) {
			EOH_POS c = new EOH_POS();
			c.obj_id = p.obj_id;
			c.label_name = p.label_name;
			c.scene_label = p.scene_label;
			c.x = p.x;
			c.y = p.y;
			c.z = p.z;
			other.eoh_pos.Add(c);
		}
		other.func_point.Clear();
		foreach (FUNC_POINT f in func_point) {
			FUNC_POINT c = new FUNC_POINT();
			c.func_id = f.func_id;
			c.label_name = f.label_name;
			c.scene_label = f.scene_label;
			c.is_show = f.is_show;
			other.func_point.Add(c);
		}
	}
}
