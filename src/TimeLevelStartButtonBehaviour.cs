/*
 * A click starts play, clears pause and destroys the button's parent object.
 */
using UnityEngine;

public class TimeLevelStartButtonBehaviour : MonoBehaviour {

	private void OnClick() {
		LevelManager.GetInstance().IsPlaying = true;
		LevelManager.GetInstance().OnPauseStatus = false;
		Destroy(this.transform.parent.gameObject);
	}
}
