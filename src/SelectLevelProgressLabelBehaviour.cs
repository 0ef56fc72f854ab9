/*
 * Shows the current world's acquired stars over its total stars, for example 12/45.
 */
using UnityEngine;

using DaldeVel.Manager;
	
public class SelectLevelProgressLabelBehaviour : MonoBehaviour {

	void Start () {
		int currentWorld = DaldeVelLoadSaveManager.Singleton.GetCurrentWorld();
		GetComponent<UILabel>().text = string.Format("{0}/{1}", 
													DaldeVelLoadSaveManager.Singleton.GetTotalAcquiredStarsWorld(currentWorld),
													DaldeVelLoadSaveManager.Singleton.GetTotalStarsWorld(currentWorld));
	}
}
