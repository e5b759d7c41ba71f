using UnityEngine;

/// <summary>
/// A map event found near the player (dqCScene.GetMapEvent): the function point's transform and
/// event, where it sits, its distance from the player and whether its balloon is hidden.
/// </summary>
public class CSceneEventData
{
	public Vector3 pos;
	public Vector3 rot;
	public Vector3 scale = Vector3.one;
	public CFuncEventData param = new CFuncEventData();
	public MapEventInfo info = new MapEventInfo();
	public float m_distance;
	public bool balloon_off;

	CFuncPoint funcPoint;

	/// <summary>The event's position: the translation of its matrix.</summary>
	public Vector3 matPos
	{
		get { return info.mat.GetColumn(3); }
	}

	public void SetFuncPoint(CFuncPoint fp)
	{
		funcPoint = fp;
	}

	/// <summary>Copies every value of src (its event data and place as new copies).</summary>
	public void CopyFrom(CSceneEventData src)
	{
		pos = src.pos;
		rot = src.rot;
		scale = src.scale;
		param = src.param.ShallowCopy();
		info = new MapEventInfo();
		info.mat = src.info.mat;
		info.parts_id = src.info.parts_id;
		info.block_sqr_dist = src.info.block_sqr_dist;
		m_distance = src.m_distance;
		balloon_off = src.balloon_off;
		funcPoint = src.funcPoint;
	}

	/// <summary>Whether the function point is on (1) or off (0).</summary>
	public int GetFc_on_flg()
	{
		return (funcPoint != null && funcPoint.on_flg) ? 1 : 0;
	}

	/// <summary>The function point's name ("door...", "ibox_func...", ...).</summary>
	public string GetFuncName()
	{
		return (funcPoint != null) ? funcPoint.name : string.Empty;
	}
}
