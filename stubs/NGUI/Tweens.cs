// Stand-in for NGUI 2's tweens (UITweener, TweenPosition, TweenScale, TweenColor, TweenRotation): move a value linearly from `from` to `to` over `duration` seconds of game time.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	float mFactor = 0f;

	void Update()
	{
		mFactor = duration > 0f ? mFactor + Time.deltaTime / duration : 1f;
		if (mFactor < 1f) { Sample(mFactor); return; }
		mFactor = 1f;
		Sample(1f);
		enabled = false;
	}

	protected abstract void Sample(float factor);

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.enabled = true;
		return comp;
	}

	protected T Finish<T>() where T : UITweener
	{
		if (duration <= 0f) { Sample(1f); enabled = false; }
		return (T)this;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float f) { transform.localPosition = from * (1f - f) + to * f; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		return comp.Finish<TweenPosition>();
	}
}

public class TweenScale : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float f) { transform.localScale = from * (1f - f) + to * f; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		return comp.Finish<TweenScale>();
	}
}

public class TweenRotation : UITweener
{
	public Quaternion from, to;

	protected override void Sample(float f) { transform.localRotation = Quaternion.Slerp(from, to, f); }

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = Begin<TweenRotation>(go, duration);
		comp.from = go.transform.localRotation;
		comp.to = rot;
		return comp.Finish<TweenRotation>();
	}
}

public class TweenColor : UITweener
{
	public Color from, to;

	UIWidget mWidget;

	// The colour of the first widget on the object or its children.
	public Color color
	{
		get { UIWidget w = Widget(); return w != null ? w.color : Color.black; }
		set { UIWidget w = Widget(); if (w != null) w.color = value; }
	}

	UIWidget Widget()
	{
		if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>();
		return mWidget;
	}

	protected override void Sample(float f) { color = Color.Lerp(from, to, f); }

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = Begin<TweenColor>(go, duration);
		comp.from = comp.color;
		comp.to = color;
		return comp.Finish<TweenColor>();
	}
}
