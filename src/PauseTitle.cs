/*
 * Sets the attached label to the current world's localized name and the one-based level number, so
 * level index 0 shows as "Name - 1".
 */
using UnityEngine;

public class PauseTitle : MonoBehaviour {

    void Start () {

        UILabel myLabel = GetComponent<UILabel>();

        string localizedWorldName = DaldeVel.Manager.DaldeVelConstantsManager.Singleton.GetElement<string>("levels", string.Format("worlds.{0}.name", DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.GetCurrentWorld()));

        localizedWorldName = localizedWorldName.Localize();

        myLabel.text = string.Format("{0} - {1}", localizedWorldName, DaldeVel.Manager.DaldeVelLoadSaveManager.Singleton.GetCurrentLevel() + 1);
	}
}
