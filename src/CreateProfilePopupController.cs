/*
 * Handles the name-entry popup: both buttons hide it, confirm sends the typed name to Target as
 * CreateProfile, and close restores the placeholder text and sends OnCancelCreateProfile.
 */
using UnityEngine;

public class CreateProfilePopupController : MonoBehaviour {
	
	public GameObject Target;
	
	private void OnConfirmationClick()
	{
		gameObject.SetActive(false);
		Target.SendMessage("CreateProfile", transform.Find("Input").GetComponent<UIInput>().text, SendMessageOptions.DontRequireReceiver);
	}
	
	private void OnCloseClick()
	{
		gameObject.SetActive(false);
		
		transform.Find("Input").GetComponent<UIInput>().text = "Write your name here...";
		
		Target.SendMessage("OnCancelCreateProfile", SendMessageOptions.DontRequireReceiver);
	}
}
