/*
 * Starts the chosen level when a life is available, and otherwise shows the life popup.
 */
using UnityEngine;

using DaldeVel.Manager;

using DaldeVel.BroadcastReceivers;

public class SelectLevelButtonBehaviour : MonoBehaviour {
	
	public int Level;
	
	void OnClick() {
		
		// Level is copied here by the button controller every frame, so it matches the button
		// shown.
		int life = DaldeVelSagaManager.Singleton.UpdateLife();
		if (life > 0) {
			
			DaldeVelLoadSaveManager.Singleton.SetCurrentLevel(Level);
			
			int world = DaldeVelLoadSaveManager.Singleton.GetCurrentWorld();
			int currentLevel = DaldeVelLoadSaveManager.Singleton.GetCurrentLevel();
			
			// The first level of the first world opens with the Cutscene scene; every other level
			// loads Game directly.
			if (world == 0 && currentLevel == 0){
				Application.LoadLevel("Cutscene");
			}
			else {
				Application.LoadLevel("Game");
			}
		}
		else {
			DaldeVelPopupManager.Singleton.ShowLifePopup(false);
		}
	}
}
