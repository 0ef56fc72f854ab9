/*
 * Destroys this object's parent when clicked, removing that whole subtree.
 */
using UnityEngine;

public class PopupCloseButtonBehaviour : MonoBehaviour {

	private void OnClick () {
		GameObject.Destroy(this.transform.parent.gameObject);
	}
}
