using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A piece of a map built from a Unity scene: the renderers under one object. The piece shows only
/// in frames it is asked to draw (draw set before DrawUpdate), and tints its materials with the
/// light colour.
/// </summary>
public class UnityMapPieceBase
{
	Transform root = null;
	List<Renderer> rendererList = null;
	List<Material> materialList = null;
	/// <summary>Whether the renderers are on now.</summary>
	bool visible = true;

	/// <summary>Set for each frame the piece is drawn; DrawUpdate applies it and clears it.</summary>
	protected bool draw = false;
	/// <summary>The colour the materials are tinted with (from SetLightColor).</summary>
	protected Color globalColor = Color.white;

	public UnityMapPieceBase()
	{
	}

	protected void InitObject(Transform t)
	{
		root = t;
	}

	protected bool hasMaterialList {
		get {
			return materialList != null;
		}
	}

	/// <summary>
	/// Collects the renderers under the object and their materials (each renderer's own copies, so
	/// tinting changes no shared material).
	/// </summary>
	protected void CreateMaterialList()
	{
		rendererList = new List<Renderer>(root.GetComponentsInChildren<Renderer>(true));
		materialList = new List<Material>();
		foreach (Renderer r in rendererList) {
			materialList.AddRange(r.materials);
		}
	}

	/// <summary>A surface facing the light gets the ambient and the diffuse colour.</summary>
	public void SetLightColor(mgLightInfo.UnityLightColor color)
	{
		globalColor = color.ambient + color.diffuse;
	}

	/// <summary>
	/// Once a frame after the draw requests: shows the piece if it was drawn this frame and hides it
	/// if not, tints the shown materials, and clears the request.
	/// </summary>
	public void DrawUpdate()
	{
		if (rendererList != null && visible != draw) {
			foreach (Renderer r in rendererList) {
				r.enabled = draw;
			}
			visible = draw;
		}
		if (draw && materialList != null) {
			foreach (Material m in materialList) {
				m.SetColor("_Color", globalColor);
			}
		}
		draw = false;
	}

	/// <summary>Releases the material copies; the objects themselves go with the map.</summary>
	public void OnDestroyObject()
	{
		if (materialList != null) {
			foreach (Material m in materialList) {
				Object.Destroy(m);
			}
		}
		materialList = null;
		rendererList = null;
		root = null;
	}
}
