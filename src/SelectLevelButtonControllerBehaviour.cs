/*
 * Keeps a level button's visuals in step with its public IsLocked, CurrentStars and Text fields.
 * It redraws only when one of them has changed since the previous frame, and it plays the unlock
 * animation when asked.
 */
using UnityEngine;
using System.Collections;

public class SelectLevelButtonControllerBehaviour : MonoBehaviour { 
	
	public bool IsLocked;
	public int CurrentLevel;
	public int CurrentStars;

	private bool wasLocked;
	private int lastStars;
	
	private UILabel label;
	public string Text;
	private string lastText;
	
	private GameObject locked;
	GameObject unlocked;
	
	private SelectLevelButtonBehaviour buttonBehaviour;
	
	void Start () {
		// These starting values force a redraw on the first Update for any button that is
		// unlocked, has stars or has its text set.
		wasLocked = true;
		lastStars = 0;
		lastText = "";
		
		locked = transform.Find("Locked").gameObject;
		unlocked = transform.Find("Unlocked").gameObject;
		buttonBehaviour = unlocked.GetComponent<SelectLevelButtonBehaviour>();
		
		label = transform.Find("Unlocked/Label").GetComponent<UILabel>();
	}
	
	public void Update() {
		
		
		if (wasLocked != IsLocked || CurrentStars != lastStars || lastText != Text) {
			
			locked.SetActiveRecursively(IsLocked);
			unlocked.SetActiveRecursively(!IsLocked);
	        label.text = Text;

			if (!IsLocked) {
				Transform stars = unlocked.transform.Find("Stars");
				// The first CurrentStars of the three slots show filled: with 2 stars, slots 0 and
				// 1 are filled and slot 2 is empty.
				for(int i = 0; i < 3; i++) {
					Transform empty = stars.GetChild(i).Find("Empty");
					Transform filled = stars.GetChild(i).Find("Filled");
					empty.gameObject.active = (i >= CurrentStars);
					filled.gameObject.active = (i < CurrentStars);
				}
			}	
		}
		
        // The snapshot is taken every frame, so the next frame redraws only on a new change.
        lastText = Text;
		wasLocked = IsLocked;
		lastStars = CurrentStars;
		// Copied every frame so the click handler always starts the level this button shows.
		buttonBehaviour.Level = CurrentLevel;
	}
   
	/// <summary>
	/// Calls Update first so the unlocked state is drawn before the background steps through five
	/// unlocking frames 0.1 seconds apart, about 0.5 seconds in all. Start must have run first.
	/// </summary>
	public IEnumerator Unlock(AudioClip unlock) {
		Update();
		
		DaldeVel.Manager.DaldeVelMusicManager.Singleton.PlaySound(unlock, 1.0f);
		UISprite unlockedSprite = unlocked.transform.Find("Background").GetComponent<UISprite>();
		
		for(int i = 0; i < 5; i++) {
			unlockedSprite.spriteName = string.Format("Select Level/Level/Unlocking/{0}", (i + 1));
	        yield return new WaitForSeconds(0.1f);		
		}		

	}
	
}
