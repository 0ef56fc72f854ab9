/*
 * Drives the time machine HUD button. Start and every tenth frame show the available uses, and
 * they enable the icon and collider only when uses are nonzero and LevelManager has a snapshot. A
 * click loads the snapshot.
 */
using UnityEngine;

public class TimeMachineButtonBehaviour : MonoBehaviour {
	
	private UISprite sprite;
	private UILabel label;
	
	public bool IsTutorial {
		get {
			return LevelManager.GetInstance().UnlimitedTimeMachine;
		}
	}
	
	void Start () {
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
		int timeMachineAmount = LevelManager.GetInstance().GetTimeMachineUsesAvailable();
		if(IsTutorial) {
			timeMachineAmount = 99;
		}
		label.text = timeMachineAmount.ToString();
		// In tutorial mode the count is 99, but a missing snapshot still disables the button.
		if(timeMachineAmount != 0 && LevelManager.GetInstance().IsSnapshotAvailable()) {
			sprite.spriteName = "Game/HUD/Buttons/Time Machine/enable";
			collider.enabled = true;
		} else {
			sprite.spriteName = "Game/HUD/Buttons/Time Machine/disable";
			collider.enabled = false;
		}
	}
	
	void OnClick () {
		int timeMachineAmount = LevelManager.GetInstance().GetTimeMachineUsesAvailable();
		if(IsTutorial) {
			LevelManager.GetInstance().LoadSnapshot();
		} else if(timeMachineAmount != 0) {
			LevelManager.GetInstance().LoadSnapshot();
		}
	}
}
