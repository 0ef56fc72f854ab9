/*
 * Titles the screen with the 1-based world number and the world's localized name, so world index 0
 * shows "1. " followed by the name.
 */
using UnityEngine;

using DaldeVel.Manager; 

public class SelectLevelTitleLabelBehaviour : MonoBehaviour {

	void Awake () {
		int currentWorld = DaldeVelLoadSaveManager.Singleton.GetCurrentWorld();
		string name = DaldeVelConstantsManager.Singleton.GetElement<string>("levels", string.Format("worlds.{0}.name", currentWorld)).Localize();
		GetComponent<UILabel>().text = string.Format("{0}. {1}", currentWorld + 1, name);
	}

}
