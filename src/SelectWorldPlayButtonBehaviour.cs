/*
 * On click, stores World as the current world and loads the SelectLevel scene.
 */
using DaldeVel.Manager;
using UnityEngine;

public class SelectWorldPlayButtonBehaviour : MonoBehaviour
{
	public int World;

	void OnClick () 
    {
        DaldeVelLoadSaveManager.Singleton.SetCurrentWorld(World);
		Application.LoadLevel("SelectLevel");
	}
}
