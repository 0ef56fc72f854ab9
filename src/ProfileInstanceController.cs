/*
 * Controls one slot row of the profile manager list, showing either a saved name with a trash
 * button or an empty name field. Clicks, deletions and submissions act on the slot's stored index
 * and name. Select and create requests go by SendMessage to the grandparent object.
 */
using UnityEngine;
using Util.Extensions;

public class ProfileInstanceController : MonoBehaviour {

	private int currentIndex;
	private string currentName;

	public void SetProfile(int index, string name)
	{
		currentIndex = index;
		currentName = name;

		// Slot numbers are shown from 1, so index 0 is labeled "1".
		transform.Find("Icon/Label").GetComponent<UILabel>().text = (index + 1).ToString();

		if(!string.IsNullOrEmpty(name)) {
			transform.Find("Icon/Sprite").GetComponent<UISprite>().spriteName = "Select Level/Level/Unlocking/5";
			transform.Find("Input/Background").gameObject.SetActive(false);
			transform.Find("Input/Label").GetComponent<UILabel>().text = name;
			// A filled slot takes clicks on the row itself and an empty one on the input field, so
			// the two colliders are always switched opposite ways.
			transform.Find("Input").collider.enabled = false;
			collider.enabled = true;
			transform.Find("Trash").gameObject.SetActive(true);
		} else {
			transform.Find("Icon/Sprite").GetComponent<UISprite>().spriteName = "Select Level/Level/Unlocking/1";
			transform.Find("Input/Background").gameObject.SetActive(true);
			transform.Find("Input/Label").GetComponent<UILabel>().text = "typenamehere".Localize();
			transform.Find("Input").collider.enabled = true;
			collider.enabled = false;
			transform.Find("Trash").gameObject.SetActive(false);
		}
	}

	public void OnClick()
	{
		if(!string.IsNullOrEmpty(currentName)) {
			transform.parent.parent.SendMessage("SelectProfile", currentName);
		}
	}
	
	public void OnTrashClick()
	{
		DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.ProfileDeleteUser(currentName);
		SetProfile(currentIndex, null);
	}

	public void OnSubmit()
	{
		currentName = transform.Find("Input").GetComponent<UIInput>().text;
		if(!string.IsNullOrEmpty(currentName)) {
			transform.parent.parent.SendMessage("CreateProfile", currentName);
		}
	}
}
