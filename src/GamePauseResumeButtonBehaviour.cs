/*
 * Hides the pause popup and clears the level's pause state when clicked.
 */
using UnityEngine;

public class GamePauseResumeButtonBehaviour : MonoBehaviour
{
	public GameObject popup;

	private void OnClick()
	{
		this.popup.SetActive(false);
		LevelManager.GetInstance().OnPauseStatus = false;
	}
}
