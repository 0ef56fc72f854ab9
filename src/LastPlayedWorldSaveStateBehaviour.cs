/*
 * On Awake, stores the current world index under the lastWorldPlayed save key.
 */
using UnityEngine;
using DaldeVel.Manager;

public class LastPlayedWorldSaveStateBehaviour : MonoBehaviour {
	
	void Awake()
	{
		DaldeVelLoadSaveManager.Singleton.SetElement<int>("lastWorldPlayed", DaldeVelLoadSaveManager.Singleton.GetCurrentWorld(), true);
	}
}
