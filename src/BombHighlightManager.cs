using UnityEngine;

/// <summary>
/// Vai ser usado quando realizar o drag and drop das bombas
/// </summary>
public class BombHighlightManager: MonoBehaviour 
{
	private bool activeDrag;
	private bool rightPosition;
	public GameObject rightPositionHolder;
	
	
	public void Update()
	{
		// Visibility follows activeDrag every frame. Once hidden, Update stops running, so
		// SetDragActive must reactivate the object.
		gameObject.SetActiveRecursively(activeDrag);
		
		if(activeDrag)
		{
			// The right-position marker changes only while a drag is active.
			rightPositionHolder.SetActiveRecursively(rightPosition);
		}
	}
	public void SetDragActive(bool active)
	{
		this.activeDrag = active;
		if(active && !gameObject.active)
		{
			gameObject.SetActiveRecursively(true);
		}
	}
	public void SetRightPosition(bool active)
	{
		this.rightPosition = active;
	}
}
