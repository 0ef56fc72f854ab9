/*
 * Fills the label with the localized total text and the number of stars acquired across the whole
 * game.
 */
using UnityEngine;

using DaldeVel.Manager;

public class BH03TotalStarsWorld : MonoBehaviour {
	
	void Awake () {
		GetComponent<UILabel>().text = string.Format("Total: {0}".Localize(), DaldeVelLoadSaveManager.Singleton.GetTotalAcquiredStarsGame());
	}
}
