// Plain stand-in for the original engine's model frame (a node of a model's hierarchy): it keeps its name, children, reference frame, draw attribute, scale and pose; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A frame of a model: a named node with child frames, a pose relative to the frame it references
/// (its parent or a frame it was attached to), a scale and a draw attribute. Like a C++ pointer, a
/// reference converts to bool.
/// </summary>
public class mgCFrame
{
	public string name = string.Empty;

	List<mgCFrame> children = new List<mgCFrame>();
	mgCFrame reference;
	MGDRAW_ATTR drawAttr = MGDRAW_ATTR.ATTR_SHOW;
	Vector3 position = Vector3.zero;
	Vector3 rotation = Vector3.zero;
	Vector3 scale = new Vector3(1f, 1f, 1f);

	public mgCFrame()
	{
	}

	public mgCFrame(string name)
	{
		this.name = name;
	}

	public static implicit operator bool(mgCFrame frame)
	{
		return !ReferenceEquals(frame, null);
	}

	public mgCFrame AddChild(string childName)
	{
		mgCFrame child = new mgCFrame(childName);
		child.reference = this;
		children.Add(child);
		return child;
	}

	/// <summary>The frame named name in this frame's hierarchy (this one included); null when none.</summary>
	public mgCFrame SearchFrame(string frameName)
	{
		if (name == frameName) {
			return this;
		}
		foreach (mgCFrame child in children) {
			mgCFrame f = child.SearchFrame(frameName);
			if (f != null) {
				return f;
			}
		}
		return null;
	}

	public void SetDrawAttr(MGDRAW_ATTR attr)
	{
		drawAttr = attr;
	}

	/// <summary>Sets the draw attribute from a script's draw bits (extfunc.FATR_*): shown when FATR_DRAW_ON is set.</summary>
	public void SetDrawAttr(int attr)
	{
		SetDrawAttr((attr & extfunc.FATR_DRAW_ON) != 0 ? MGDRAW_ATTR.ATTR_SHOW : MGDRAW_ATTR.ATTR_NO_DRAW);
	}

	public MGDRAW_ATTR GetDrawAttr()
	{
		return drawAttr;
	}

	/// <summary>Attaches this frame to another (it then follows that frame); the second frame is the one it was attached to before, unused.</summary>
	public void SetReference(mgCFrame frame, mgCFrame old = null)
	{
		reference = frame;
	}

	public mgCFrame GetReference()
	{
		return reference;
	}

	public void SetScale(float x, float y, float z)
	{
		scale = new Vector3(x, y, z);
	}

	public Vector3 GetScale()
	{
		return scale;
	}

	public void SetPosition(Vector3 pos)
	{
		position = pos;
	}

	public void SetRotation(Vector3 rot)
	{
		rotation = rot;
	}

	public Vector3 GetRotation()
	{
		return rotation;
	}

	/// <summary>The frame's origin in world space: its position added to those of the frames it references.</summary>
	public void GetWorldPosition0(out Vector3 pos)
	{
		pos = position;
		for (mgCFrame f = reference; f != null; f = f.reference) {
			pos += f.position;
		}
	}
}
