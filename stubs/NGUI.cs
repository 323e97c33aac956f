// Stand-in for NGUI (the UI plug-in): widgets keep what they are given (nothing is drawn), tweens really go
// from -> to over their duration after their delay and then run onFinished, EventDelegate calls back, and
// UIEventTrigger runs its onClick list when the host clicks its object.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UISprite : UIWidget { public string spriteName = string.Empty; }
public class UILabel : UIWidget { public string text = string.Empty; }
public class UITexture : UIWidget { public Texture mainTexture; }
public class UIPanel : MonoBehaviour { public float alpha = 1f; }

public class UISlider : MonoBehaviour
{
	float sliderValue;
	public float value { get { return sliderValue; } set { sliderValue = Mathf.Clamp01(value); } }
}

public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix = string.Empty;
	public bool isPlaying { get; private set; }
	/// <summary>
	/// Only sets the flag: the sprite name never changes, where NGUI steps through the frames named
	/// by namePrefix.
	/// </summary>
	public void Play() { isPlaying = true; }
}

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback callback;
	public EventDelegate(Callback call) { callback = call; }
	public void Execute() { if (callback != null) callback(); }
	public static void Set(List<EventDelegate> list, Callback callback) { list.Clear(); list.Add(new EventDelegate(callback)); }
	public static void Execute(List<EventDelegate> list) { foreach (EventDelegate d in list.ToArray()) d.Execute(); }
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	void OnClick() { EventDelegate.Execute(onClick); }
}

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public Method method = Method.Linear;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	bool started, forward = true;
	float startTime, factor;

	protected abstract void OnUpdate(float factor);
	/// <summary>
	/// EaseInOut falls through to the linear value here, while NGUI eases it at both ends.
	/// </summary>
	void Sample(float f) { OnUpdate(method == Method.EaseIn ? f * f : method == Method.EaseOut ? 1 - (1 - f) * (1 - f) : f); }

	void Update()
	{
		if (!started) { started = true; startTime = Time.time + delay; }
		if (Time.time < startTime) return;
		factor = Mathf.Clamp01(factor + (duration > 0 ? Time.deltaTime / duration : 1f) * (forward ? 1 : -1));
		Sample(factor);
		if (forward ? factor >= 1f : factor <= 0f)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}
	public void Play() { Play(true); }
	public void Play(bool forward) { this.forward = forward; enabled = true; }
	public void ResetToBeginning() { started = false; factor = forward ? 0f : 1f; Sample(factor); }
	internal void Begin(float duration) { started = false; factor = 0; forward = true; this.duration = duration; enabled = true; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	public float value
	{
		get { UIWidget w = GetComponent<UIWidget>(); UIPanel p = GetComponent<UIPanel>(); return w ? w.alpha : p ? p.alpha : 1f; }
		set { UIWidget w = GetComponent<UIWidget>(); UIPanel p = GetComponent<UIPanel>(); if (w) w.alpha = value; if (p) p.alpha = value; }
	}
	protected override void OnUpdate(float f) { value = from + (to - from) * f; }
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
		comp.Begin(duration);
		comp.from = comp.value;
		comp.to = alpha;
		if (duration <= 0f) { comp.OnUpdate(1f); comp.enabled = false; }
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localPosition = from + (to - from) * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float f) { transform.localScale = from + (to - from) * f; }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(from + (to - from) * f); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	protected override void OnUpdate(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w) w.color = new Color(from.r + (to.r - from.r) * f, from.g + (to.g - from.g) * f, from.b + (to.b - from.b) * f, from.a + (to.a - from.a) * f);
	}
}
