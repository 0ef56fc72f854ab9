/*
 * On click, plays the grandparent's BringWinPanel animation backwards to dismiss the challenge
 * panel; a coroutine then waits that clip's length, deactivates the panel and asks LevelManager to
 * show victory.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DaldeVel.Manager;

public class BH03CloseChallengePopupButtonBehaviour : MonoBehaviour
{
	void OnClick()
	{
		ChallengeControlBehaviour control = transform.parent.parent.GetComponent<ChallengeControlBehaviour>();
		// Speed -1 plus time set to the clip length plays it in reverse from its last frame.
		control.animation["BringWinPanel"].speed = -1.0f;
		control.animation["BringWinPanel"].time = control.animation["BringWinPanel"].length;
		control.animation.Play();
		StartCoroutine( WaitThenVictory() );
	}
	
	public IEnumerator WaitThenVictory()
	{
		ChallengeControlBehaviour challengeControl = transform.parent.parent.GetComponent<ChallengeControlBehaviour>();
		yield return new WaitForSeconds(challengeControl.animation["BringWinPanel"].length);
		challengeControl.gameObject.SetActiveRecursively(false);
		LevelManager.GetInstance().ShowVictory();
	}
}
