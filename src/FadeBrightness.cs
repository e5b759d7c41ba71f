using UnityEngine;

/// <summary>
/// Fades the brightness of everything shown on the screen from one rate to another over some
/// seconds (1 is full brightness, 0 black), stepped by Update until IsFading is false. The
/// widgets it changed stay in colorChanger, so a caller can revert them.
/// </summary>
public static class FadeBrightness
{
	public static ColorChanger	colorChanger = new ColorChanger();

	static float	startRate;
	static float	endRate;
	static float	fadeTime;
	static float	startTime;
	static bool		isFading;
	static bool		isRevert;

	/// <summary>
	/// Starts a fade; isRevert puts the widgets back to their own colours (and forgets them) when
	/// a fade to full brightness ends.
	/// </summary>
	public static void Start( float start, float end, float time, bool revert = true )
	{
		startRate = start;
		endRate = end;
		fadeTime = time;
		isRevert = revert;
		startTime = Time.realtimeSinceStartup;
		isFading = true;
		colorChanger.ChangeBrightnessAutoSearch( startRate );
	}

	public static void Update()
	{
		if( !isFading ){
			return;
		}
		float t = ( fadeTime <= 0f ) ? 1f : Mathf.Clamp01( ( Time.realtimeSinceStartup - startTime ) / fadeTime );
		colorChanger.ChangeBrightnessAutoSearch( Mathf.Lerp( startRate, endRate, t ) );
		if( t >= 1f ){
			isFading = false;
			if( isRevert && endRate >= 1f ){
				colorChanger.Revert();
			}
		}
	}

	public static bool IsFading()
	{
		return isFading;
	}
}
