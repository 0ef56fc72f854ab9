/*
 * A click deactivates the nearest UIPanel up the hierarchy; when ResumeGame is set, it first
 * resumes play and clears pause.
 */
using UnityEngine;

public class TutorialButtonBehaviour : MonoBehaviour {
	
	private bool resumeGame = false;
	public bool ResumeGame {
		get {
			return resumeGame;
		}
		set {
			resumeGame = value;
		}
	}
	
	private void OnClick() {
		if(resumeGame) {
			LevelManager.GetInstance().IsPlaying = true;
			LevelManager.GetInstance().OnPauseStatus = false;
		}
		NGUITools.FindInParents<UIPanel>(gameObject).gameObject.SetActiveRecursively(false);
	}
}
