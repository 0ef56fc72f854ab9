/*
 * Hides itself when the player is logged in; otherwise a click returns to MainMenu.
 */
using UnityEngine;

using DaldeVel.Manager;

public class SelectWorldBackButtonBehaviour : MonoBehaviour {

	private void Awake() {
        if (DaldeVelSagaManager.Singleton.IsLogged) {
            gameObject.SetActiveRecursively(false);
		}
	}
	
	void OnClick() {
		Application.LoadLevel("MainMenu");
    }
}
