using UnityEngine;

/// <summary>
/// Turns the page of a paged drag panel when a drag on this object ends: a drag to the left shows the next page, to the right the previous one.
/// </summary>
public class DragPanelPager : MonoBehaviour
{
	public DragPanedPagedIndexerBehaviour indexer;

	private float dragged;

	private void OnDrag(Vector2 delta)
	{
		dragged += delta.x;
	}

	private void OnPress(bool isPressed)
	{
		if (!isPressed && dragged != 0)
		{
			indexer.Position = Mathf.Clamp(indexer.Position + (dragged < 0 ? 1 : -1), 0, indexer.Count - 1);
			dragged = 0;
		}
	}
}
