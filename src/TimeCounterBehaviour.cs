/*
 * Shows the remaining time for time-limit levels. Start picks the active or off clock sprite and
 * the label visibility by level type. Every frame the label gets timeLimit minus TimeSpent,
 * clamped at 0, with one decimal.
 */
using UnityEngine;
using System.Globalization;

public class TimeCounterBehaviour : MonoBehaviour {
	
	public GameObject pausePopup;
	private UISprite sprite;
	private UILabel label;
	
	private float time;
	
	void Awake () {
		sprite = transform.Find("Background").GetComponent<UISprite>();
		label = transform.Find("Label").GetComponent<UILabel>();
	}
	
	void Start () {
		if(LevelManager.GetInstance().CurrentLevel.type == CandyMaze.Level.CandyLevelType.TIME_LIMIT) {
			sprite.spriteName = "Game/HUD/time";
			label.enabled = true;
		} else {
			sprite.spriteName = "Game/HUD/time_off";
			label.enabled = false;
		}
	}
	
	void Update () {
		LevelManager levelManager = LevelManager.GetInstance();
		time = Mathf.Max(0.0f, levelManager.CurrentLevel.timeLimit - levelManager.TimeSpent);
		// The invariant culture keeps a dot as the separator, so 12.34 shows as 12.3.
		label.text = time.ToString("F1", CultureInfo.InvariantCulture);
	}
}
