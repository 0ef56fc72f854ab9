/*
 * Stores the clicked button's level as the current level, then loads the cutscene scene for level
 * 0 and the generic level scene for any other level.
 */
using UnityEngine;
using DaldeVel.Manager;

public class BH03SelectLevelButtonBehaviour : SelectLevelButtonBehaviour {

	private void OnClick() {
		DaldeVelLoadSaveManager.Singleton.SetCurrentLevel(Level);
		int currentLvl = DaldeVelLoadSaveManager.Singleton.GetCurrentLevel();
		if(currentLvl == 0){
			Application.LoadLevel("CutsceneScene");
		}else{
			Application.LoadLevel("GenericLevel");
		}
	}
}
