using UnityEngine;

/// <summary>
/// Plays a list of tweens, each after its own delay from the start. Reversed, the list plays back
/// in the opposite order, so the entry that started last starts back first. A receiver can be told
/// when one entry (by default the one that ends last) has finished.
/// </summary>
public class TweenDelayPlay : TweenPlayBase
{
	/// <summary>Picks the entry whose end is reported; Max is the entry that ends last.</summary>
	public enum DelayIndex
	{
		Max = -1,
	}

	/// <summary>One tween of the list; a disabled entry is skipped when its delay comes.</summary>
	[System.Serializable]
	public class DelayPlayTween
	{
		public bool			enable = true;
		public float		delay;
		public UITweener	tween;
	}

	public DelayPlayTween[]	delayPlayTweenList = new DelayPlayTween[0];

	bool		isPlaying;
	bool		isForward;
	float		elapsed;
	float[]		startTime = new float[0];
	bool[]		started = new bool[0];

	UITweener	finishTween;
	GameObject	finishReceiver;
	string		finishMethod;
	bool		finishSeenRunning;

	public override void PlayForward()
	{
		Play(true, DelayIndex.Max, null, null, false);
	}

	public override void PlayReverse()
	{
		Play(false, DelayIndex.Max, null, null, false);
	}

	/// <summary>
	/// Plays forward and sends method to receiver when the chosen entry has finished; isReset first
	/// snaps every entry back to its start.
	/// </summary>
	public void PlayForward(DelayIndex index, GameObject receiver, string method, bool isReset = false)
	{
		Play(true, index, receiver, method, isReset);
	}

	public void PlayReverse(DelayIndex index, GameObject receiver, string method, bool isReset = false)
	{
		Play(false, index, receiver, method, isReset);
	}

	/// <summary>Stops the sequence and puts every tween back at its start.</summary>
	public void ResetAndStopAllTween()
	{
		isPlaying = false;
		finishTween = null;
		foreach (DelayPlayTween entry in delayPlayTweenList) {
			if (entry.tween != null) {
				entry.tween.PlayImmediate(false);
			}
		}
	}

	void Play(bool forward, DelayIndex index, GameObject receiver, string method, bool isReset)
	{
		int num = delayPlayTweenList.Length;
		startTime = new float[num];
		started = new bool[num];

		// Forward an entry starts at its delay; in reverse it starts when the entries that ended
		// after it have played back.
		float total = 0f;
		for (int i = 0; i < num; i++) {
			total = Mathf.Max(total, EndTime(i));
		}
		int last = -1;
		float lastEnd = -1f;
		for (int i = 0; i < num; i++) {
			DelayPlayTween entry = delayPlayTweenList[i];
			startTime[i] = forward ? entry.delay : total - EndTime(i);
			if (entry.tween != null && isReset) {
				entry.tween.PlayImmediate(!forward);
			}
			float end = startTime[i] + Duration(i);
			if (entry.enable && entry.tween != null && end > lastEnd) {
				lastEnd = end;
				last = i;
			}
		}

		int target = index == DelayIndex.Max ? last : (int)index;
		finishTween = (target >= 0 && target < num) ? delayPlayTweenList[target].tween : null;
		finishReceiver = receiver;
		finishMethod = method;
		finishSeenRunning = false;

		isForward = forward;
		elapsed = 0f;
		isPlaying = true;
		StartDueEntries();
	}

	float Duration(int i)
	{
		UITweener tween = delayPlayTweenList[i].tween;
		return tween == null ? 0f : tween.duration;
	}

	float EndTime(int i)
	{
		return delayPlayTweenList[i].delay + Duration(i);
	}

	void StartDueEntries()
	{
		for (int i = 0; i < delayPlayTweenList.Length; i++) {
			if (started[i] || elapsed < startTime[i]) {
				continue;
			}
			started[i] = true;
			DelayPlayTween entry = delayPlayTweenList[i];
			if (entry.enable && entry.tween != null) {
				entry.tween.Play(isForward);
			}
		}
	}

	void Update()
	{
		if (!isPlaying) {
			return;
		}
		elapsed += Time.unscaledDeltaTime;
		StartDueEntries();

		if (finishTween != null) {
			// The entry counts as finished once it has run and stopped, whoever started it.
			if (finishTween.enabled) {
				finishSeenRunning = true;
			}
			else if (finishSeenRunning) {
				finishTween = null;
				if (finishReceiver != null && !string.IsNullOrEmpty(finishMethod)) {
					finishReceiver.SendMessage(finishMethod, SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		bool allStarted = true;
		foreach (bool s in started) {
			allStarted &= s;
		}
		if (allStarted && finishTween == null) {
			isPlaying = false;
		}
	}
}
