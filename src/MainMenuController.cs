/*
 * Drives the main menu's profile area and Play button. Initialize checks for an active profile.
 * With none, it shows the first-run panel and makes Play open the create-profile popup; otherwise
 * it greets the current user, and Play loads the world select scene. Profile popups call back
 * through CreateProfile, SelectProfile and OnCheckUser; creating a profile also selects it, and
 * selecting one loads world select.
 */
using UnityEngine;
using DaldeVel.Manager;
using System;
using Util.Extensions;

public class MainMenuController : MonoBehaviour {

	private Action onPlayClick;

	void Awake()
	{
		BHAAPI.Singleton.Initialize();
		Initialize();
	}

	public void Initialize()
	{
		// Reset first so that a later Initialize call, made once a profile exists, restores the
		// direct route to world select.
		onPlayClick = GoToSelectWorld;

		//This is first play if there's no profile loaded
		if(IsFirstPlayFlow()) {
			ShowFirstPlayFlow();
		} else {
			ShowSecondPlayFlow();
		}
	}

	private bool IsFirstPlayFlow()
	{
		return DaldeVelLoadSaveManager.Singleton.ProfileGetCurrentActiveUser() == null;
	}

	private void ShowFirstPlayFlow()
	{
		transform.Find("Camera/Anchor/Panel/Profile/First").gameObject.SetActive(true);
		transform.Find("Camera/Anchor/Panel/Profile/Second").gameObject.SetActive(false);
		onPlayClick = ShowCreateProfilePopup;
	}

	private void ShowCreateProfilePopup()
	{
		transform.Find("Camera/Anchor/ProfilePopups/Create Profile").gameObject.SetActive(true);
	}

	private void ShowSecondPlayFlow()
	{
		// The localized greeting is used as a format string, with the active user as its {0}
		// argument.
		transform.Find("Camera/Anchor/Panel/Profile/Second/Label").GetComponent<UILabel>().text = string.Format("greetingplayer".Localize(), DaldeVelLoadSaveManager.Singleton.ProfileGetCurrentActiveUser());
		transform.Find("Camera/Anchor/Panel/Profile/First").gameObject.SetActive(false);
		transform.Find("Camera/Anchor/Panel/Profile/Second").gameObject.SetActive(true);
	}

	public void OnPlayClick()
	{
		onPlayClick();
	}

	public void CreateProfile(string profile)
	{
		DaldeVelLoadSaveManager.Singleton.ProfileCreateUser(profile);
		SelectProfile(profile);
	}

	public void SelectProfile(string profile)
	{
		DaldeVelLoadSaveManager.Singleton.ProfileSetCurrentUserName(profile);
		GoToSelectWorld();
	}

	private void OnOpenProfileManagerClick()
	{
		transform.Find("Camera/Anchor/ProfilePopups/Profile Manager").gameObject.SetActive(true);
	}

	public void OnCheckUser()
	{
		Initialize();
	}

	private void GoToSelectWorld()
	{
		Application.LoadLevel("SelectWorld");
	}
}
