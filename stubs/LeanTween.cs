/*
 * Stand-in for the LeanTween tweening library, which no package registry serves: value, scale,
 * rotateZ and delayedCall tweens that the engine stand-in's frame loop moves on, linearly whatever
 * the ease.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// setEase ignores its argument, and linear is the only ease, so every tween moves linearly;
/// LeanTween itself shapes the motion by the chosen ease. Tweens advance only when a frame calls
/// Update.
/// </summary>
public enum LeanTweenType { linear }

public class LTDescr
{
	static int lastId;
	public readonly int uniqueId = ++lastId;
	internal GameObject target;
	internal float time, passed;
	internal bool ignoreTimeScale;
	internal Action<float> update;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType ease) { return this; }

	public LTDescr setIgnoreTimeScale(bool useUnScaledTime)
	{
		ignoreTimeScale = useUnScaledTime;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}
}

public static class LeanTween
{
	internal static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LTDescr Add(GameObject target, float time, Action<float> update)
	{
		LTDescr tween = new LTDescr { target = target, time = time, update = update };
		tweens.Add(tween);
		return tween;
	}

	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
	{
		return Add(gameObject, time, ratio => callOnUpdate(from + (to - from) * ratio));
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Vector3 from = gameObject.transform.localScale;
		return Add(gameObject, time, ratio => gameObject.transform.localScale = Vector3.Lerp(from, to, ratio));
	}

	public static LTDescr rotateZ(GameObject gameObject, float to, float time)
	{
		Transform transform = gameObject.transform;
		return value(gameObject, z => transform.eulerAngles = transform.eulerAngles with { z = z }, transform.eulerAngles.z, to, time);
	}

	public static LTDescr delayedCall(float delayTime, Action callback)
	{
		return Add(null, delayTime, ratio => {}).setOnComplete(callback);
	}

	public static void cancel(int uniqueId, bool callOnComplete)
	{
		LTDescr tween = tweens.Find(t => t.uniqueId == uniqueId);
		if (tween != null && tweens.Remove(tween) && callOnComplete)
			tween.onComplete?.Invoke();
	}

	// Called by the engine stand-in once a frame; a tween whose object is gone is dropped.
	internal static void Update()
	{
		foreach (LTDescr tween in tweens.ToArray())
		{
			if (!tweens.Contains(tween))
				continue;
			if (tween.target is not null && !tween.target)
			{
				tweens.Remove(tween);
				continue;
			}
			tween.passed += tween.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
			float ratio = tween.time > 0f ? Mathf.Clamp01(tween.passed / tween.time) : 1f;
			tween.update(ratio);
			if (ratio >= 1f && tweens.Remove(tween))
				tween.onComplete?.Invoke();
		}
	}
}
