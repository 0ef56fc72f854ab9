/*
 * On click, passes this object to the assigned delegate if one is set, then destroys the parent
 * whether or not a delegate ran.
 */
using UnityEngine;

public class PopupClickDelegateBehaviour : MonoBehaviour {
	private ClickDelegate clickDelegate;
	
	public ClickDelegate ClickDelegate
	{
		get {
			return this.clickDelegate;
		}
		set {
			this.clickDelegate = value;
		}
	}
	private void OnClick()
	{
		if (this.clickDelegate != null) {
			this.ClickDelegate(this.gameObject);
		}
		
		GameObject.Destroy(this.gameObject.transform.parent.gameObject);
	}
}
