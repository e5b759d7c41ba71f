// Small replacement for the NGUI library: tweens advance with Time and call their finish callbacks,
// with this game's additions (SetEnable, PlayImmediate, CallTweenWhenFinished).
using System;
using UnityEngine;

namespace AnimationOrTween
{
	public enum Trigger { OnClick, OnHover, OnPress, OnHoverTrue, OnHoverFalse, OnPressTrue, OnPressFalse, OnActivate, OnActivateTrue, OnActivateFalse, OnDoubleClick, OnSelect, OnDrag }
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
	public enum EnableCondition { DoNothing, EnableThenPlay, IgnoreDisabledState }
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1 }
}

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public int tweenGroup;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;

	bool mStarted;
	float mStartTime;
	float mAmountPerDelta = 1f;
	float mFactor;

	public float amountPerDelta
	{
		get
		{
			float d = duration > 0f ? 1f / duration : 1000f;
			if (mDuration != duration) { mDuration = duration; mAmountPerDelta = Mathf.Abs(d) * Mathf.Sign(mAmountPerDelta); }
			return mAmountPerDelta;
		}
	}
	float mDuration = -1f;
	public float factor { get { return mFactor; } }
	public AnimationOrTween.Direction direction { get { return mAmountPerDelta < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; } }

	void Start() { Update(); }

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
		if (!mStarted) { mStarted = true; mStartTime = time + delay; }
		if (time < mStartTime) return;
		mFactor += amountPerDelta * delta;
		if (style == Style.Loop) { if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor); }
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
		}
		if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			if ((mAmountPerDelta > 0f && mFactor == 1f) || (mAmountPerDelta < 0f && mFactor == 0f)) enabled = false;
			CallTweenWhenFinished();
		}
		else Sample(mFactor, false);
	}

	public void Sample(float f, bool isFinished)
	{
		float val = Mathf.Clamp01(f);
		// BounceIn and BounceOut fall through with the value unchanged, so they play as Linear
		// here, unlike NGUI, which applies a bounce curve for them.
		if (method == Method.EaseIn) val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
		else if (method == Method.EaseOut) val = Mathf.Sin(0.5f * Mathf.PI * val);
		else if (method == Method.EaseInOut) val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
		OnUpdate(val, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
		Update();
	}
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }
	public void Toggle() { if (mFactor > 0f) mAmountPerDelta = -amountPerDelta; else mAmountPerDelta = Mathf.Abs(amountPerDelta); enabled = true; }
	public void Reset()
	{
		mStarted = false;
		mFactor = mAmountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}
	public void ResetToBeginning() { Reset(); }

	/// <summary>This game's addition: switches the tween on or off.</summary>
	public void SetEnable(bool enable) { enabled = enable; }

	/// <summary>This game's addition: jumps to the end of the tween in that direction, no callbacks.</summary>
	public void PlayImmediate(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta) * (forward ? 1f : -1f);
		mFactor = forward ? 1f : 0f;
		mStarted = true;
		Sample(mFactor, true);
		enabled = false;
	}

	/// <summary>This game's addition: calls the finish callbacks now.</summary>
	public void CallTweenWhenFinished()
	{
		if (onFinished != null) onFinished(this);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	/// <summary>This game's addition: Block holds an input lock while the tween moves.</summary>
	public enum BlockInputOnPlay { None, Block }
	public BlockInputOnPlay blockInputOnPlay = BlockInputOnPlay.None;
	bool mBlocking;
	public Vector3 position { get { return transform.localPosition; } set { transform.localPosition = value; } }
	protected override void OnUpdate(float f, bool isFinished)
	{
		position = from * (1f - f) + to * f;
		bool block = blockInputOnPlay == BlockInputOnPlay.Block && !isFinished;
		if (block != mBlocking)
		{
			mBlocking = block;
			if (block) UICamera.LockInput("TweenPosition"); else UICamera.UnlockInput("TweenPosition");
		}
	}
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition c = Begin<TweenPosition>(go, duration);
		c.from = c.position; c.to = pos;
		if (duration <= 0f) { c.Sample(1f, true); c.enabled = false; }
		return c;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	public Vector3 scale { get { return transform.localScale; } set { transform.localScale = value; } }
	protected override void OnUpdate(float f, bool isFinished) { scale = from * (1f - f) + to * f; }
	public static TweenScale Begin(GameObject go, float duration, Vector3 s)
	{
		TweenScale c = Begin<TweenScale>(go, duration);
		c.from = c.scale; c.to = s;
		if (duration <= 0f) { c.Sample(1f, true); c.enabled = false; }
		return c;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	public Quaternion rotation { get { return transform.localRotation; } set { transform.localRotation = value; } }
	protected override void OnUpdate(float f, bool isFinished) { rotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), f); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	public Color color
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) return w.color;
			Renderer r = GetComponent<Renderer>();
			// Only a widget or a renderer's material is read and tinted here; NGUI's TweenColor
			// also reads and tints a Light on the object, which this version leaves untouched.
			return r != null ? r.material.color : Color.black;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) { w.color = value; return; }
			Renderer r = GetComponent<Renderer>();
			if (r != null) r.material.color = value;
		}
	}
	protected override void OnUpdate(float f, bool isFinished) { color = Color.Lerp(from, to, f); }
	public static TweenColor Begin(GameObject go, float duration, Color c)
	{
		TweenColor t = Begin<TweenColor>(go, duration);
		t.from = t.color; t.to = c;
		if (duration <= 0f) { t.Sample(1f, true); t.enabled = false; }
		return t;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	public float alpha
	{
		get { UIWidget w = GetComponent<UIWidget>(); if (w != null) return w.alpha; UIPanel p = GetComponent<UIPanel>(); return p != null ? p.alpha : 1f; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; else { UIPanel p = GetComponent<UIPanel>(); if (p != null) p.alpha = value; } }
	}
	protected override void OnUpdate(float f, bool isFinished) { alpha = Mathf.Lerp(from, to, f); }
}
