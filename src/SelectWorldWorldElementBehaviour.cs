/*
 * Drives one world card on the world map. Awake reads the world's name and star requirement from
 * the levels constants, caches the locked and unlocked parts and gives the play button its world
 * index. UpdateData reads lock state and star counts from the saved data and UpdateElements
 * applies them, so they run in that order. Focus changes show or hide the play button, and Unlock
 * plays the locked-to-unlocked transition.
 */
using UnityEngine;
using System.Collections;

using DaldeVel.Manager;

public class SelectWorldWorldElementBehaviour : MonoBehaviour {

	public int Index;
	public bool IsLocked;
	
	public int CurrentStars;
	public int StarsToUnlock;
	public int TotalStars;
	
	private UILabel starsLabel;
	private UILabel titleLabel;
	
	public UISprite world;
	
	private bool wasFocused;
	
	private GameObject lockedComponent;
	private GameObject unlockedComponent;
	
	public GameObject playButton;
	
	void Awake() {
		StarsToUnlock = DaldeVelConstantsManager.Singleton.GetElement<int>("levels", string.Format("worlds.{0}.starsToUnlock", Index));
		string name = DaldeVelConstantsManager.Singleton.GetElement<string>("levels", string.Format("worlds.{0}.name", Index));
		
		transform.Find("Title/Label").GetComponent<UILabel>().text = name.Localize();
		starsLabel = transform.Find("Unlocked/Stars/Text").GetComponent<UILabel>();
		
		lockedComponent = transform.Find("Locked").gameObject;
		unlockedComponent = transform.Find("Unlocked").gameObject;
		
		playButton = unlockedComponent.transform.Find("PlayButton").gameObject;
		playButton.GetComponent<SelectWorldPlayButtonBehaviour>().World = Index;
		
		// Starting as focused means the first OnFocus(true) sends nothing.
		wasFocused = true;
		
		UpdateData();
		UpdateElements();
	}

	private void OnFocus(bool IsFocused) {
		// Only a change of focus sends a message, so repeated events of the same kind do not
		// replay Show or Hide.
		if (IsFocused != wasFocused) {
			if(IsFocused) { 
				playButton.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
			}
			else { 
				playButton.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
			}
		}
		wasFocused = IsFocused;
	}
	
	public void ResetFocus() {
		
		UpdateData();
		UpdateElements();
		
		// Clearing wasFocused makes the following OnFocus(true) send Show even when the card
		// already has focus.
		wasFocused = false;
		OnFocus(true);
	}
	
	public void UpdateData() {
		IsLocked = !DaldeVelLoadSaveManager.Singleton.IsWorldUnlocked(Index);
		TotalStars = DaldeVelLoadSaveManager.Singleton.GetTotalStarsWorld(Index);
		CurrentStars = DaldeVelLoadSaveManager.Singleton.GetTotalAcquiredStarsWorld(Index);
	}
	
	public IEnumerator Unlock(AudioClip Unlock) {
		
		// The play button starts at 1% scale so it can grow back to full size once Unlocked is
		// shown.
		transform.Find("Unlocked/PlayButton").localScale = Vector3.one*0.01f;
		transform.Find("Locked").animation.Play();
		DaldeVelMusicManager.Singleton.PlaySound(Unlock, 1);
		
		// The 0.6-second wait lets the locked animation run before the 0.4-second fades and
		// scale-up begin.
		yield return new WaitForSeconds(0.6f);
		
		UISprite sprite = gameObject.transform.Find("Sprite").GetComponent<UISprite>();
		
		TweenColor.Begin(sprite.gameObject, 0.4f, Color.white);
		TweenColorAll.Begin(transform.Find("Locked").gameObject, 0.4f, new Color(1.0f, 1.0f, 1.0f, 0.0f));
		transform.Find("Unlocked").gameObject.SetActive(true); 
		TweenScale.Begin(transform.Find("Unlocked/PlayButton").gameObject, 0.4f, Vector3.one);
		
		yield return new WaitForSeconds(0.4f);
		
	}
	
	public void UpdateElements() {
		// Comparing first means active is set only when the state actually differs.
		if (IsLocked != lockedComponent.activeSelf) {
			lockedComponent.active = IsLocked;
		}
		
		if (!IsLocked != unlockedComponent.activeSelf) {
			unlockedComponent.active = !IsLocked;
		}
		
		if (IsLocked) {
			// A locked world is tinted dark grey at 25% brightness; the stars text is updated only
			// for unlocked worlds.
			world.color = new Color(0.25f, 0.25f, 0.25f, 1.0f);
		}
		else {
			world.color = Color.white;
			starsLabel.text = string.Format("{0}/{1}", CurrentStars, TotalStars);	
		}
	}
}
