using UnityEngine;

/// <summary>
/// Brings a popup in: it grows from nothing to its scale.
/// </summary>
public class BringAnimation : MonoBehaviour
{
	public void Initialize()
	{
		Vector3 scale = transform.localScale;
		transform.localScale = scale * 0.01f;
		TweenScale.Begin(gameObject, 0.3f, scale);
	}
}
