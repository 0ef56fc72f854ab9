using UnityEngine;

public class PotionTutorialBehaviour : MonoBehaviour {


	// Use this for initialization
	void Start () {
        // Lifts the potion limit for the current level once this object starts.
        LevelManager.GetInstance().UnlimitedPotions = true;
	}
	
}
