/*
 * When started, switches the level manager to unlimited time machine use.
 */
using UnityEngine;

public class TimeMachineTutorialBehaviour : MonoBehaviour {
	void Start () {
        LevelManager.GetInstance().UnlimitedTimeMachine = true;
	}
	
}
