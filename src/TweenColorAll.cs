using UnityEngine;

/// <summary>
/// Tweens the colour of every widget on the object and its children to the same colour.
/// </summary>
public class TweenColorAll : UITweener
{
	public Color to;

	private UIWidget[] widgets;
	private Color[] from;

	protected override void Sample(float factor)
	{
		for (int i = 0; i < widgets.Length; i++)
		{
			widgets[i].color = Color.Lerp(from[i], to, factor);
		}
	}

	public static TweenColorAll Begin(GameObject go, float duration, Color color)
	{
		TweenColorAll comp = Begin<TweenColorAll>(go, duration);
		comp.widgets = go.GetComponentsInChildren<UIWidget>();
		comp.from = new Color[comp.widgets.Length];
		for (int i = 0; i < comp.widgets.Length; i++)
		{
			comp.from[i] = comp.widgets[i].color;
		}
		comp.to = color;
		return comp.Finish<TweenColorAll>();
	}
}
