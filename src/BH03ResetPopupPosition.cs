/*
 * On Awake, zeroes the local x and y, keeps z, then removes this component.
 */
using UnityEngine;

public class BH03ResetPopupPosition : MonoBehaviour 
{
	void Awake () 
	{
		Vector3 popupPosition = transform.localPosition;
		popupPosition.x = popupPosition.y = 0.0f;
		transform.localPosition = popupPosition;
		Destroy(this);
	}
}
