/*
 * Fades the Alpha of a CapturedBgNGUI linearly between two values over a given time. The owner
 * calls Start, then Update once per frame until IsFading returns false. Calling End jumps straight
 * to the end alpha.
 */
using UnityEngine;

public class CapturedBgNGUIFade
{
	private CapturedBgNGUI	_captureObj;
	private float			_startAlpha;
	private float			_endAlpha;
	private float			_speed;
	private float			_fadeRatio;
	private bool			_isFading;

	public void	Start( CapturedBgNGUI captureObj, float startAlpha, float endAlpha, float time )
	{
		Debug.Assert( captureObj != null );
		Debug.AssertMsg( captureObj.IsEnabled(), "CapturedBgNGUI disabled" );
		_captureObj = captureObj;
		_startAlpha = startAlpha;
		_endAlpha   = endAlpha;
		// A time of 0.5 gives a speed of 2, so the fade finishes after 0.5 s of summed deltaTime.
		// A time of 0 gives infinite speed, and Lerp clamps the first Update to endAlpha.
		_speed      = 1f / time;
		_fadeRatio  = 0f;
		_isFading   = true;
	}
	
	public void	End()
	{
		if( _isFading )
		{
			_captureObj.Alpha = _endAlpha;
			_isFading = false;
		}
	}

	public bool	IsFading()
	{
		return _isFading;
	}
	
	public	void	Update()
	{
		if( _isFading )
		{
			_fadeRatio += _speed * Time.deltaTime;
			_captureObj.Alpha = Mathf.Lerp( _startAlpha, _endAlpha, _fadeRatio );
			if( _fadeRatio >= 1f )
			{
				_isFading = false;
			}
		}
	}
}
