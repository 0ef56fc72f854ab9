using UnityEngine;

/// <summary>
/// Tweens the relative offset of the UIAnchor on the object.
/// </summary>
public class TweenAnchorOffSet : UITweener
{
	public Vector2 from;
	public Vector2 to;

	private UIAnchor anchor;

	protected override void Sample(float factor)
	{
		anchor.relativeOffset = from * (1f - factor) + to * factor;
	}

	public static TweenAnchorOffSet Begin(GameObject go, float duration, Vector3 offset)
	{
		TweenAnchorOffSet comp = Begin<TweenAnchorOffSet>(go, duration);
		comp.anchor = go.GetComponent<UIAnchor>();
		comp.from = comp.anchor.relativeOffset;
		comp.to = new Vector2(offset.x, offset.y);
		return comp.Finish<TweenAnchorOffSet>();
	}
}
