/*
 * Shows a localized save-reminder image as an overlay once a set time has passed since the last
 * checkpoint. Init builds the overlay material once, Load or Reload puts the language's texture
 * into it, and Draw renders it with immediate-mode GL over a camera's area. IsRender keeps Draw
 * silent until Init and Load have run and the delay has passed. Init must come before Reload,
 * since Reload uses the material that Init creates.
 */
using UnityEngine;
using System.Collections;

public static class UrgeSaving
{
	/// <summary>
	/// 7200 seconds is two hours after the checkpoint.
	/// </summary>
	public static float BEGIN_DISP_ELAPSE_TIME	= 7200.0f;	// 表示開始経過時間(秒)

	static float _checkPointTime;

	static bool _inited;
	static bool _loaded;

	static Material _material;

	/// <summary>
	/// The time is compared against Time.realtimeSinceStartup, so it should be on that clock.
	/// </summary>
	public static void SetCheckPointTime( float time )
	{
		_checkPointTime = time;
	}

	public static void Init()
	{
		if ( _inited ) return;

		// The shader draws the texture in the overlay queue, always on top, with no depth writes
		// or culling, and alpha blended.
		const string shader = "Shader \"UrgeSaving\" {" +
								"\tProperties { _MainTex (\"Base (RGB)\", 2D) = \"white\" {} }" +
								"\tSubShader {" +
								"\t\tTags {\"Queue\"=\"Overlay\" \"IgnoreProjector\"=\"True\" \"RenderType\"=\"Overlay\"}" +
								"\t\tLOD 100" +
								"\t\tZTest Always ZWrite Off Cull Off Fog { Mode Off } " +
								"\t\tBlend SrcAlpha OneMinusSrcAlpha " +	// Alpha
								"\t\tPass {" +
								"\t\t\tLighting Off" +
								"\t\t\tSetTexture [_MainTex] { combine texture }" +
								"\t\t}" +
								"\t}" +
								"}";
		_material = new Material( shader );
		Debug.Assert( _material.mainTexture == null );

		_inited = true;
		// A new material has no texture, so Load must run again.
		_loaded = false;
	}

	public static void Load()
	{
		if ( _loaded ) return;

		Reload();
	}

	public static void Reload()
	{
		string resName;
		switch ( lang_func.GetLanguageCode() ) {
		case eDQ_LANG_CODE.LANG_USA:	resName = "RecommendSave_eng";	break;
		case eDQ_LANG_CODE.LANG_FRA:	resName = "RecommendSave_fre";	break;
		case eDQ_LANG_CODE.LANG_KAN:	resName = "RecommendSave_kan";	break;
		case eDQ_LANG_CODE.LANG_HAN:	resName = "RecommendSave_han";	break;
		case eDQ_LANG_CODE.LANG_KOR:	resName = "RecommendSave_kor";	break;
		default:						resName = "RecommendSave"    ;	break;
		}

		// The previous texture is unloaded so that switching language does not keep both in
		// memory.
		if ( _material.mainTexture != null ) {
			Resources.UnloadAsset( _material.mainTexture );
			_material.mainTexture = null;
		}

		_material.mainTexture = (Texture)Resources.Load( resName );

		_loaded = true;
	}

	public static void Draw( Camera camera )
	{
		if ( camera == null ) return;
		if ( !IsRender() ) return;

		// Scales from a 640x960 reference while keeping the aspect ratio; 1280x1920 gives 2, and
		// 1280x960 gives 1.
		float scale =
			Mathf.Min(
				Screen.width  / 640.0f ,
				Screen.height / 960.0f
			);
		float texWidth  = _material.mainTexture.width  * scale;
		float texHeight = _material.mainTexture.height * scale;

		GL.PushMatrix();

		GL.Viewport( new Rect(
			camera.rect.xMin  * ConstDef.GetFixedScreenWidth (),
			camera.rect.yMin  * ConstDef.GetFixedScreenHeight(),
			camera.rect.width * ConstDef.GetFixedScreenWidth (),
			camera.rect.height* ConstDef.GetFixedScreenHeight()
		) );
		GL.LoadPixelMatrix();

		// The quad is centered at posX and posY, so its corner sits 24 and 26 pixels past the
		// camera rect's min corner.
		float posX =
			  camera.rect.xMin * ConstDef.GetScreenWidth()
			+ texWidth  / 2.0f
			+ 24.0f; // メニューからの表示位置が右下へ少しずれていたので足す

		float posY =
			  camera.rect.yMin * ConstDef.GetScreenHeight()
			+ texHeight / 2.0f
			+ 26.0f; // メニューからの表示位置が下へ少しずれていたので足す

		_material.SetPass( 0 );

		GL.Begin( GL.QUADS );

		GL.TexCoord2(  0.0f ,  0.0f); GL.Vertex3( posX - texWidth / 2.0f, posY - texHeight / 2.0f, 0.0f );
		GL.TexCoord2(  1.0f ,  0.0f); GL.Vertex3( posX + texWidth / 2.0f, posY - texHeight / 2.0f, 0.0f );
		GL.TexCoord2(  1.0f ,  1.0f); GL.Vertex3( posX + texWidth / 2.0f, posY + texHeight / 2.0f, 0.0f );
		GL.TexCoord2(  0.0f ,  1.0f); GL.Vertex3( posX - texWidth / 2.0f, posY + texHeight / 2.0f, 0.0f );

		GL.End();
		// Restores the matrices that LoadPixelMatrix replaced.
		GL.PopMatrix();
	}
	private static bool IsRender()
	{
		if ( !_inited ) return false;
		if ( !_loaded ) return false;
		// For example, a checkpoint at 100 seconds shows the image from 7300 seconds onward.
		if ( Time.realtimeSinceStartup < _checkPointTime + BEGIN_DISP_ELAPSE_TIME ) return false;

		return true;
	}
}
