/*
 * Drives the potion HUD button. Awake and every tenth frame refresh the count label, icon and
 * collider from the saved potion amount, and a click starts the player's potion effect. Outside
 * tutorial mode a click needs a positive amount and also calls UsePotion. In tutorial mode, taken
 * from UnlimitedPotions, the label shows 99 and UsePotion is skipped.
 */
using UnityEngine;

public class PotionButtonBehaviour : MonoBehaviour {
	
	private UISprite potionSprite;
	private UILabel potionCountLabel;
	
	public bool IsTutorial {
		get {
			return LevelManager.GetInstance().UnlimitedPotions;
		}
	}
	
	void Awake () {
		potionSprite = transform.Find("Icon").GetComponent<UISprite>();
		potionCountLabel = transform.Find("Label").GetComponent<UILabel>();
		UpdateData();
	}
	
	void Update () {
		if(Time.frameCount % 10 == 0) {
			UpdateData();
		}
	}
	
	private void UpdateData() {
		int potionAmount = C2FLoadSaveManager.GetConsumablePotionAmount();
		if(IsTutorial) {
			potionAmount = 99;
		}
		potionCountLabel.text = potionAmount.ToString();
		if(potionAmount > 0) {
			potionSprite.spriteName = "Game/HUD/Buttons/Potion/enable";
			collider.enabled = true;
		} else {
			potionSprite.spriteName = "Game/HUD/Buttons/Potion/disable";
			collider.enabled = false;
		}
	}
	
	void OnClick() {
		int potionAmount = C2FLoadSaveManager.GetConsumablePotionAmount();
		if(IsTutorial) {
			PlayerBehaviour.Instance.StartPotionEffect();
		} else if(potionAmount > 0) {
			LevelManager.GetInstance().UsePotion();
			PlayerBehaviour.Instance.StartPotionEffect();
		}
	}
}
