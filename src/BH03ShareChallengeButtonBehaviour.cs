/*
 * A click writes a log line; Callback asks LevelManager to show the victory screen.
 */
using UnityEngine;

public class BH03ShareChallengeButtonBehaviour : MonoBehaviour {

	void OnClick () {
		Debug.Log("Clicked button");
	}
	
	private void Callback()
	{
		LevelManager.GetInstance().ShowVictory();
	}
	
}
