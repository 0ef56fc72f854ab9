/*
 * Builds the profile manager list on Awake and forwards select, create and close events from the
 * slots to Target.
 */
using UnityEngine;
using DaldeVel.Manager;

public class ProfileManagerPopupController : MonoBehaviour {

	public GameObject Target;
	public GameObject ProfilePrefab;

	void Awake()
	{
		SetProfiles();
	}
	
	void OnCloseClick()
	{
		gameObject.SetActive(false);
		Target.SendMessage("OnCheckUser", SendMessageOptions.DontRequireReceiver);
	}

	public void CreateProfile(string profile)
	{
		Target.SendMessage("CreateProfile", profile);
	}

	public void SelectProfile(string profile)
	{
		Target.SendMessage("SelectProfile", profile);
	}

	private void SetProfiles()
	{
		string[] profiles = DaldeVelLoadSaveManager.Singleton.ProfileGetAllUserNames();
		// Always seven slots: names fill the slots in order, later slots stay empty, and any names
		// past the seventh get no slot.
		for(int gg = 0; gg < 7; gg++) {
			GameObject newProfile = Instantiate(ProfilePrefab) as GameObject;
			newProfile.name = (gg + 1).ToString();
			newProfile.transform.parent = transform.Find("Profiles");
			newProfile.GetComponent<ProfileInstanceController>().SetProfile(gg, gg < profiles.Length ? profiles[gg] : null);
			// Rows step 125 units down, so slot 0 sits at 0 and slot 6 at -750.
			newProfile.transform.localPosition = Vector3.down * 125.0f * gg;
			newProfile.transform.localScale = Vector3.one;
		}
	}
}
