using UnityEngine;

/// <summary>
/// Keeps the index of the page shown by a paged drag panel and tells the pages (the children of Grid) whether they have the focus.
/// </summary>
public class DragPanedPagedIndexerBehaviour : MonoBehaviour
{
	public Transform Grid;

	private int position;

	public int Count
	{
		get { return Grid.childCount; }
	}

	public int Position
	{
		get { return position; }
		set
		{
			position = value;
			for (int i = 0; i < Grid.childCount; i++)
			{
				Grid.GetChild(i).SendMessage("OnFocus", i == position, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
