using UnityEngine;
using DaldeVel.Util.Element.Component;

/// <summary>
/// Button's behaviour.
/// </summary>
public class StoreTabDragButtonBehaviour : MonoBehaviour
{
	/// <summary>
	/// The store control.
	/// </summary>
	public StoreControlBehaviour StoreControl;
	/// <summary>
	/// The index of the section that the button belongs to.
	/// </summary>
	public int Index;
	
	/// <summary>
	/// Raises the click event.
	/// </summary>
	void OnClick()
	{
		// Clicking the current tab does nothing; ReloadSection forces a reload.
		if(StoreControl.CurrentIndex != Index)
		{
			StoreControl.LoadSection(Index);
		}
	}
}
