// Plain stand-in for the original engine's light set: it keeps the ambient, environment and directional light values; nothing is lit.
using UnityEngine;

/// <summary>
/// A light set of the original engine: ambient and environment colours and three directional
/// lights, colour components 0 to 1. A new set is white ambient light with the directional lights
/// off, which leaves colours as they are.
/// </summary>
public class mgLightInfo
{
	public const int DIRLIGHT_NUM = 3;

	public struct DIRLIGHT
	{
		public Vector4 dir;
		public Vector4 color;
	}

	/// <summary>The colours a Unity map is drawn with, made from a light set.</summary>
	public struct UnityLightColor
	{
		public Color ambient;
		public Color diffuse;
	}

	public Vector4 ambient = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
	public Vector4 env_col = Vector4.zero;
	public DIRLIGHT[] dirlight = new DIRLIGHT[DIRLIGHT_NUM];

	public void CopyFrom(mgLightInfo src)
	{
		ambient = src.ambient;
		env_col = src.env_col;
		for (int i = 0; i < DIRLIGHT_NUM; i++) {
			dirlight[i] = src.dirlight[i];
		}
	}

	/// <summary>
	/// Ambient colour, and the diffuse colour of the directional lights added together (clamped to
	/// 1 per component).
	/// </summary>
	public UnityLightColor GetUnityLightColor()
	{
		UnityLightColor c = new UnityLightColor();
		c.ambient = new Color(ambient.x, ambient.y, ambient.z, ambient.w);
		Color sum = Color.clear;
		for (int i = 0; i < DIRLIGHT_NUM; i++) {
			sum += dirlight[i].color;
		}
		c.diffuse = new Color(Mathf.Min(sum.r, 1.0f), Mathf.Min(sum.g, 1.0f), Mathf.Min(sum.b, 1.0f), Mathf.Min(sum.a, 1.0f));
		return c;
	}
}
