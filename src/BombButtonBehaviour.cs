/*
 * Drives the bomb HUD button. Start and every tenth frame refresh the count label, icon and
 * collider from the saved bomb amount, and a drag starts a bomb drag on the player while bombs
 * remain. In tutorial mode, taken from LevelManager's UnlimitedBombs, the label shows 99 and
 * dragging is always allowed.
 */
using UnityEngine;

public class BombButtonBehaviour : MonoBehaviour {
	
	private UnityEngine.Collider buttonCollider;
	private UISprite sprite;
	private UILabel label;
	
	public bool IsTutorial {
		get {
			return LevelManager.GetInstance().UnlimitedBombs;
		}
	}
	
	void Start () {
		// Tells the player whether bombs are unlimited before the first refresh.
		PlayerBehaviour.Instance.BombTutorial = IsTutorial;
		sprite = transform.Find("Icon").GetComponent<UISprite>();
		label = transform.Find("Label").GetComponent<UILabel>();
		UpdateData();
	}
	
	void Update () {
		if(Time.frameCount % 10 == 0) {
			UpdateData();
		}
	}
	
	private void UpdateData() {
		int bombAmount = C2FLoadSaveManager.GetConsumableBombAmount();
		if(IsTutorial) {
			bombAmount = 99;
		}
		label.text = bombAmount.ToString();
		if(bombAmount > 0) {
			sprite.spriteName = "Game/HUD/Buttons/Bomb/enable";
			collider.enabled = true;
		} else {
			sprite.spriteName = "Game/HUD/Buttons/Bomb/disable";
			collider.enabled = false;
		}
	}
	
	void OnDrag() {
		int bombAmount = C2FLoadSaveManager.GetConsumableBombAmount();
		if(IsTutorial) {
			PlayerBehaviour.Instance.StartBombDrag();
		} else if(bombAmount > 0) {
			PlayerBehaviour.Instance.StartBombDrag();
		}
	}
}
