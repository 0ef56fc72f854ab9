/*
 * On click, sends the method named EventMethod to EventReceiver when it is set; a receiver without
 * that method is ignored.
 */
using UnityEngine;

public class TutorialStoreButtonEventListenerBehaviour : MonoBehaviour {

	public string EventMethod;
	public GameObject EventReceiver;

	void OnClick() {
		if(EventReceiver != null) {
			EventReceiver.SendMessage(EventMethod, SendMessageOptions.DontRequireReceiver);
		}
	}

}
