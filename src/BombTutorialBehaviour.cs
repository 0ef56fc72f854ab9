using UnityEngine;

/// <summary>
/// Lifts the bomb limit for the current level once this object starts.
/// </summary>
public class BombTutorialBehaviour : MonoBehaviour {
	// Use this for initialization
	void Start () {
        LevelManager.GetInstance().UnlimitedBombs = true;
	}
	
}
