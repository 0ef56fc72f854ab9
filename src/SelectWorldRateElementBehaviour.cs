/*
 * Hides the UnlockBar, found three levels up, each time this element gains focus.
 */
using UnityEngine;

public class SelectWorldRateElementBehaviour : MonoBehaviour {

	private GameObject Unlockbar;
	
	private bool wasFocused;
	void Awake () {
		Unlockbar = transform.Find("../../../UnlockBar").gameObject;
		// Starting as focused means the first OnFocus(true) sends nothing; focus must be lost and
		// then regained.
		wasFocused = true;
	}

	private void OnFocus(bool IsFocused) {
		if (IsFocused != wasFocused && IsFocused) {
			Unlockbar.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
		}
		wasFocused = IsFocused;
	}
}
