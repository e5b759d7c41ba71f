// Plain stand-in for the old menu's drawn parts (frames, cursors, message boards): it keeps each part's visibility, position, movement, alpha, palette animation, parent and messages; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class CMenuPartsGroupManager : CppClass
{
	/// <summary>One part as it stands.</summary>
	class Part
	{
		public bool visible;
		public float x;
		public float y;
		public float fromX;
		public float fromY;
		public float toX;
		public float toY;
		public float moveStart;
		public float moveTime;
		public float alpha = 1f;
		public float alphaFrom = 1f;
		public float alphaTo = 1f;
		public float alphaSpeed;
		public int alphaStartFrame;
		public eMPARTS_PALANIME palAnime;
		public eMPTS_UNIQUE_ID parent = eMPTS_UNIQUE_ID.MUID_INVALID;
		public CDQMes mes;
		public CDQMes mes2;
		public string text;
	}

	Dictionary<eMPTS_UNIQUE_ID, Part> parts = new Dictionary<eMPTS_UNIQUE_ID, Part>();
	List<object> entries = new List<object>();
	bool enable = true;

	Part Get(eMPTS_UNIQUE_ID id)
	{
		Part part;
		if (!parts.TryGetValue(id, out part)) {
			part = new Part();
			parts[id] = part;
		}
		return part;
	}

	/// <summary>The parts take input and show again.</summary>
	public void Enable()
	{
		enable = true;
	}

	public bool IsEnable()
	{
		return enable;
	}

	/// <summary>Adds a table of parts on a layer (kept as given).</summary>
	public void SetIndexEntry(object table, eMPARTS_LAYER layer, bool visible, bool reset)
	{
		if (!entries.Contains(table)) {
			entries.Add(table);
		}
	}

	/// <summary>Parts placed by their parents follow them again (nothing to work out here).</summary>
	public void UpdateFrameRelation()
	{
	}

	public void SetVisibilityEx(eMPTS_UNIQUE_ID id, bool visible, int mode)
	{
		Get(id).visible = visible;
	}

	public bool GetVisibility(eMPTS_UNIQUE_ID id)
	{
		return Get(id).visible;
	}

	public void ChangeParent(eMPTS_UNIQUE_ID id, eMPTS_UNIQUE_ID parent, bool keep)
	{
		Get(id).parent = parent;
	}

	//-------------------------------------------------------------- places
	void UpdateMove(Part part)
	{
		if (part.moveTime <= 0f) {
			return;
		}
		float t = Mathf.Clamp01((Time.time - part.moveStart) / part.moveTime);
		part.x = Mathf.Lerp(part.fromX, part.toX, t);
		part.y = Mathf.Lerp(part.fromY, part.toY, t);
		if (t >= 1f) {
			part.moveTime = 0f;
		}
	}

	public void SetPos(eMPTS_UNIQUE_ID id, float x, float y)
	{
		Part part = Get(id);
		part.x = x;
		part.y = y;
		part.moveTime = 0f;
	}

	public void GetPos(eMPTS_UNIQUE_ID id, out float x, out float y)
	{
		Part part = Get(id);
		UpdateMove(part);
		x = part.x;
		y = part.y;
	}

	/// <summary>The place on the screen: the part's place plus its parents'.</summary>
	public void GetGlobalPos(eMPTS_UNIQUE_ID id, out float x, out float y)
	{
		GetPos(id, out x, out y);
		eMPTS_UNIQUE_ID parent = Get(id).parent;
		for (int depth = 0; parent != eMPTS_UNIQUE_ID.MUID_INVALID && depth < 16; depth++) {
			float px, py;
			GetPos(parent, out px, out py);
			x += px;
			y += py;
			parent = Get(parent).parent;
		}
	}

	/// <summary>The screen place of the part's group (its parent's).</summary>
	public void GetGlobalPosGroup(eMPTS_UNIQUE_ID id, out float x, out float y)
	{
		eMPTS_UNIQUE_ID parent = Get(id).parent;
		if (parent == eMPTS_UNIQUE_ID.MUID_INVALID) {
			GetGlobalPos(id, out x, out y);
			return;
		}
		GetGlobalPos(parent, out x, out y);
	}

	/// <summary>Places part dst at part src's place plus (dx, dy).</summary>
	public void SyncPosition(eMPTS_UNIQUE_ID src, eMPTS_UNIQUE_ID dst, float dx, float dy)
	{
		float x, y;
		GetPos(src, out x, out y);
		SetPos(dst, x + dx, y + dy);
	}

	/// <summary>Moves the part to (x, y) over time seconds.</summary>
	public void SetNextPos(eMPTS_UNIQUE_ID id, float x, float y, float time, int mode)
	{
		Part part = Get(id);
		UpdateMove(part);
		part.fromX = part.x;
		part.fromY = part.y;
		part.toX = x;
		part.toY = y;
		part.moveStart = Time.time;
		part.moveTime = time;
		if (time <= 0f) {
			part.x = x;
			part.y = y;
		}
	}

	public bool CheckMoving(eMPTS_UNIQUE_ID id)
	{
		Part part = Get(id);
		UpdateMove(part);
		return part.moveTime > 0f;
	}

	/// <summary>The part ends its move at once.</summary>
	public void MoveDirect(eMPTS_UNIQUE_ID id)
	{
		Part part = Get(id);
		if (part.moveTime > 0f) {
			part.x = part.toX;
			part.y = part.toY;
			part.moveTime = 0f;
		}
	}

	//-------------------------------------------------------------- alpha and palette
	void UpdateAlpha(Part part)
	{
		if (part.alphaSpeed <= 0f) {
			return;
		}
		float step = part.alphaSpeed * (Time.frameCount - part.alphaStartFrame);
		part.alpha = Mathf.MoveTowards(part.alphaFrom, part.alphaTo, step);
		if (part.alpha == part.alphaTo) {
			part.alphaSpeed = 0f;
		}
	}

	/// <summary>Fades the part to alpha, by speed a frame.</summary>
	public void SetNextAlpha(eMPTS_UNIQUE_ID id, float alpha, float speed, int mode)
	{
		Part part = Get(id);
		UpdateAlpha(part);
		part.alphaFrom = part.alpha;
		part.alphaTo = alpha;
		part.alphaSpeed = speed;
		part.alphaStartFrame = Time.frameCount;
		if (speed <= 0f) {
			part.alpha = alpha;
		}
	}

	/// <summary>True while the part's alpha is still changing.</summary>
	public bool IsPalletChange(eMPTS_UNIQUE_ID id)
	{
		Part part = Get(id);
		UpdateAlpha(part);
		return part.alphaSpeed > 0f;
	}

	public void SetPalletAnime(eMPTS_UNIQUE_ID id, eMPARTS_PALANIME anime, int mode)
	{
		Get(id).palAnime = anime;
	}

	//-------------------------------------------------------------- messages
	/// <summary>The part shows message mes.</summary>
	public void AssignMessCls(eMPTS_UNIQUE_ID id, CDQMes mes)
	{
		Get(id).mes = mes;
	}

	/// <summary>The part's second message (a part with two texts).</summary>
	public void AssignMessCls2(eMPTS_UNIQUE_ID id, CDQMes mes)
	{
		Get(id).mes2 = mes;
	}

	public CDQMes GetAssignMessCls2(eMPTS_UNIQUE_ID id)
	{
		return Get(id).mes2;
	}

	/// <summary>The message the part shows (null with none).</summary>
	public CDQMes GetAssignMessCls(eMPTS_UNIQUE_ID id)
	{
		return Get(id).mes;
	}

	/// <summary>The part's message shows common message msg_no.</summary>
	public void MakeMess(eMPTS_UNIQUE_ID id, int msg_no)
	{
		Part part = Get(id);
		part.text = MessageManager.GetCommonMsgBody(msg_no, true);
		if (part.mes != null) {
			part.mes.MakeMesWin(msg_no);
		}
	}

	public void MakeMess(eMPTS_UNIQUE_ID id, string text)
	{
		Part part = Get(id);
		part.text = text;
		if (part.mes != null) {
			part.mes.MakeMesWin(text);
		}
	}

	/// <summary>The text last made in the part.</summary>
	public string GetMessText(eMPTS_UNIQUE_ID id)
	{
		return Get(id).text;
	}
}
