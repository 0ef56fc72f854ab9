/*
 * Destroys this object's parent, and with it the whole subtree, when clicked.
 */
using UnityEngine;

public class CloseButtonBehaviour : MonoBehaviour {

	private void OnClick () {
		GameObject.DestroyObject(gameObject.transform.parent.gameObject);
	}
}
