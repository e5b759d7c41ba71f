using UnityEngine;

/// <summary>
/// One field balloon window (talk or other, normal or active): its sprites and label, its
/// collider, what a press on it invokes (invokeInf[0]: a PressN method of the balloon control),
/// the scale pulse that marks the balloon a touch anywhere would choose, the click pulse, and its
/// fade in and out. A window faded out is inactive, at full alpha again for its next showing.
/// </summary>
public class TalkBalloonWindow : MonoBehaviour
{
	const float FADE_TIME = 0.2f;
	/// <summary>Depth added for each rank nearer the camera, so nearer balloons are drawn over farther ones.</summary>
	const int DEPTH_STEP = 10;

	public ButtonInvokeInf[] invokeInf = new ButtonInvokeInf[] { new ButtonInvokeInf() };
	public UISprite[] sprites = new UISprite[0];
	public UILabel label;
	/// <summary>The pulse of the balloon a touch anywhere would choose.</summary>
	public TweenScale tweenScale;
	/// <summary>The pulse of a click.</summary>
	public TweenScale tweenClick;

	bool enableTweenScale;
	float fadeAlpha = 1f;
	float fadeTarget = 1f;

	/// <summary>The window's button calls this: it invokes what the press of the balloon does.</summary>
	public void PressBalloon()
	{
		foreach (ButtonInvokeInf inf in invokeInf) {
			if (inf != null && inf.target != null && !string.IsNullOrEmpty(inf.invoke)) {
				inf.target.Invoke(inf.invoke, inf.delaySecond);
			}
		}
	}

	public void SetEnableTweenScale(bool enable)
	{
		enableTweenScale = enable;
		if (tweenScale != null) {
			if (enable) {
				tweenScale.Reset();
				tweenScale.enabled = true;
			} else {
				tweenScale.enabled = false;
				transform.localScale = tweenScale.from;
			}
		}
	}

	public bool IsEnableTweenScale()
	{
		return enableTweenScale;
	}

	/// <summary>Puts the collider at the camera rank's depth, so a nearer balloon takes the touch first.</summary>
	public void SetColliderPosZ(int cameraNearNo)
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box != null) {
			box.center = new Vector3(box.center.x, box.center.y, cameraNearNo);
		}
	}

	/// <summary>Sets the sprites' and label's depths from the base window's, raised for a rank nearer the camera.</summary>
	public void SetUISpriteDepth(int cameraNearNo, TalkBalloonWindow baseWindow)
	{
		if (baseWindow == null) {
			return;
		}
		int add = (cNaviWin.NAVIWIN_MAX - cameraNearNo) * DEPTH_STEP;
		for (int i = 0; i < sprites.Length && i < baseWindow.sprites.Length; i++) {
			sprites[i].depth = baseWindow.sprites[i].depth + add;
		}
		if (label != null && baseWindow.label != null) {
			label.depth = baseWindow.label.depth + add;
		}
	}

	public void EnableCollider(bool enable)
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box != null) {
			box.enabled = enable;
		}
	}

	public void PlayClickAnimation()
	{
		if (tweenClick != null) {
			tweenClick.Reset();
			tweenClick.Play(true);
		}
	}

	/// <summary>Fades the window in (it is made active) or out (inactive at the end); quick does it at once.</summary>
	public void SetFadeDisplay(bool display, bool quick)
	{
		fadeTarget = display ? 1f : 0f;
		if (display) {
			gameObject.SetActive(true);
		}
		if (quick) {
			SetAlpha(fadeTarget);
			EndFade();
		}
	}

	/// <summary>The active talk window shows and hides with its fade.</summary>
	public void SetFadeDisplayActive(bool display)
	{
		SetFadeDisplay(display, false);
	}

	/// <summary>The active other window shows and hides with its fade.</summary>
	public void SetFadeDisplayOtherActive(bool display)
	{
		SetFadeDisplay(display, false);
	}

	void Update()
	{
		if (fadeAlpha == fadeTarget) {
			return;
		}
		float step = Time.deltaTime / FADE_TIME;
		SetAlpha((fadeTarget > fadeAlpha) ? Mathf.Min(fadeAlpha + step, fadeTarget) : Mathf.Max(fadeAlpha - step, fadeTarget));
		if (fadeAlpha == fadeTarget) {
			EndFade();
		}
	}

	void SetAlpha(float alpha)
	{
		fadeAlpha = alpha;
		foreach (UISprite s in sprites) {
			s.alpha = alpha;
		}
		if (label != null) {
			label.alpha = alpha;
		}
	}

	void EndFade()
	{
		if (fadeTarget == 0f) {
			gameObject.SetActive(false);
			SetAlpha(1f);
			fadeTarget = 1f;
		}
	}
}
