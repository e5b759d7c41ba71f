/*
 * Draws a spinning loading icon after this camera renders. Start builds the shared material from
 * an inline shader, Load attaches its texture and loads UrgeSaving once, Update steps the angle,
 * and OnPostRender draws UrgeSaving and the icon while IsRender holds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Flops_Lib;

[RequireComponent(typeof(Camera))]
public class LoadingSlime : MonoBehaviour {
	static Material _slime_material;
	public float  _rotation_speed = 30;
	public float  _pause_duration = 0.5f;
	public static float DrawSize  = 45.0f;
	public static bool  IsDisp { get; set; }

	/// <summary>
	/// True only after Load has run and either IsDisp is set or the fade effect asks for the
	/// loading icon.
	/// </summary>
	public static  bool IsRender { get { return _isLoaded && (IsDisp || ScreenEffectFadeColor.IsLoadingIconDisplay()); } }
	public static bool IsLoadOK { get; set; }

	static bool _isLoaded = false;
	float _pause_time;
	float _angle;
	float _next_angle_limit;

	/// <summary>
	/// Repeat calls return early, and _slime_material must already exist from Start.
	/// </summary>
	public static void Load() {
		if (_isLoaded) {
			return;
		}

		UrgeSaving.Init();
		_slime_material.mainTexture = Resources.Load("loading_slime") as Texture;
		UrgeSaving.Load();
		_isLoaded = true;
	}

	public static void Reload() {
		UrgeSaving.Init();
		UrgeSaving.Reload();
	}
	
	void Awake() {
	}
	
	void Start() {
		string line = "Shader \"Loading Slime\" {" +
					  "\tProperties { _MainTex (\"Base (RGB)\", 2D) = \"white\" {} }" +
					  "\tSubShader {" +
					  "\t\tTags {\"Queue\"=\"Overlay\" \"IgnoreProjector\"=\"True\" \"RenderType\"=\"Overlay\"}" +
					  "\t\tLOD 100" +
					  "\t\tZTest Always ZWrite Off Cull Off Fog { Mode Off } " +
					  "\t\tBlend SrcAlpha OneMinusSrcAlpha " +
					  "\t\tPass {" +
					  "\t\t\tLighting Off" +
					  "\t\t\tSetTexture [_MainTex] { combine texture }" +
					  "\t\t}" +
					  "\t}" +
					  "}";
		_slime_material = new Material(line);
		// Cleared so the Load below runs again and the new material gets the texture.
		_isLoaded = false;
		if (IsLoadOK) {
			Load();
		}
	}
	
	/// <summary>
	/// Adds _rotation_speed degrees per frame, clamps at the next half-turn mark and pauses for
	/// _pause_duration seconds. From 0 at speed 30 it pauses at 0, climbs to 180, pauses, then
	/// wraps to -180 with the limit reset to 0.
	/// </summary>
	void Update() {
		if (_pause_time > 0) {
			_pause_time -= Time.deltaTime;
		} else {
			_angle += _rotation_speed;
			if (_angle > _next_angle_limit) {
				_angle = _next_angle_limit;
				_pause_time = _pause_duration;
				_next_angle_limit += 180;
				if (_next_angle_limit >= 360) {
					_next_angle_limit -= 360;
					_angle -= 360;
				}
			}
		}
	}

	void OnPostRender() {
		if (IsRender) {
			DrawUrgeSaving();
			float width = DrawSize * ((float)Screen.width / 640f); 
			float height = DrawSize * ((float)Screen.height / 960f);
			// On a 1280x1920 screen with DrawSize 45 both scales give 90, the quad's half-width.
			float size = Mathf.Max (width, height);
			GL.PushMatrix ();
			GL.Viewport(new Rect(GetComponent<Camera>().rect.xMin * ConstDef.GetFixedScreenWidth(), GetComponent<Camera>().rect.yMin * ConstDef.GetFixedScreenHeight(), GetComponent<Camera>().rect.width * ConstDef.GetFixedScreenWidth(), GetComponent<Camera>().rect.height * ConstDef.GetFixedScreenHeight()));
			GL.LoadPixelMatrix ();
			float px = (Utility.viewportUIForBlackBelt.xMax - (270.0f / 7200.0f)) * ConstDef.GetScreenWidth() - size;
			float py = (Utility.viewportUIForBlackBelt.yMin + (1560.0f / 57600.0f)) * ConstDef.GetScreenHeight() + size;
			float ang1 = Mathf.Sin(_angle * Mathf.Deg2Rad) * size;
			float ang2 = Mathf.Cos(_angle * Mathf.Deg2Rad) * size;
			_slime_material.SetPass (0);
			GL.Begin (GL.QUADS);
			GL.TexCoord2 (0, 0);
			// At angle 0 the corners are px±size, py±size, which makes a square of side 2*size
			// centred on (px, py) and rotated by _angle.
			GL.Vertex3 (px - ang2 + ang1, py + ang1 + ang2, 0f);
			GL.TexCoord2 (1, 0);
			GL.Vertex3 (px + ang2 + ang1, py - ang1 + ang2, 0f);
			GL.TexCoord2 (1, 1);
			GL.Vertex3 (px + ang2 - ang1, py - ang1 - ang2, 0f);
			GL.TexCoord2 (0, 1);
			GL.Vertex3 (px - ang2 - ang1, py + ang1 - ang2, 0f);
			GL.End ();
			GL.PopMatrix ();
		}
	}

	void DrawUrgeSaving() {
		// UrgeSaving is drawn only while the fade color is black.
		if (ScreenEffectFadeColor.Color.r != 0 || ScreenEffectFadeColor.Color.g != 0 || ScreenEffectFadeColor.Color.b != 0) {
			return;
		}
		UrgeSaving.Draw(GetComponent<Camera>());
	}
}
