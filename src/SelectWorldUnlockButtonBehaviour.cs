/*
 * When Enabled, unlocks the world at WorldIndex and has its element reread its data and show the
 * play button.
 */
using UnityEngine;

using DaldeVel.Manager;

public class SelectWorldUnlockButtonBehaviour : MonoBehaviour {

	public int WorldIndex;
	public SelectWorldWorldElementBehaviour World;
	
	public bool Enabled = false;
	
	void OnClick() {
		if (Enabled) {
			DaldeVelLoadSaveManager.Singleton.UnlockWorld(WorldIndex, false);
			World.ResetFocus();
		}
	}
}
