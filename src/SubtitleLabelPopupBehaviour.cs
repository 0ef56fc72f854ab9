/*
 * Labels the popup with the current world's name from the levels constants and a one-based level
 * number: level 0 shows as Level 1.
 */
using UnityEngine;
using DaldeVel.Manager;

public class SubtitleLabelPopupBehaviour : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		int world = DaldeVelLoadSaveManager.Singleton.GetCurrentWorld();
		int level = DaldeVelLoadSaveManager.Singleton.GetCurrentLevel();
		
		var worldDictionary = DaldeVelConstantsManager.Singleton.GetElement<string>("levels", "worlds." + world + ".name");
		this.GetComponent<UILabel>().text = string.Format("{0} - Level {1}", worldDictionary, level + 1);
	}
}
