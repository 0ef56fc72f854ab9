/*
 * Forwards a click to the parent object as an OnBuyClick message.
 */
using UnityEngine;

public class BuyButtonBehaviour : MonoBehaviour {

	private void OnClick () {
		this.transform.parent.SendMessage("OnBuyClick", SendMessageOptions.DontRequireReceiver);
	}
}
