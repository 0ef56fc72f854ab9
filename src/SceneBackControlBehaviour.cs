using UnityEngine;
using DaldeVel.Manager;

/// <summary>
/// Closes a scene loaded additively (the store) with its back button or the device's back key, and gives control
/// back to the scene below: its UI camera, saved in the temp "LastSceneCamera", is enabled again.
/// </summary>
public class SceneBackControlBehaviour : MonoBehaviour
{
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Back();
		}
	}

	void OnClick()
	{
		Back();
	}

	private void Back()
	{
		DaldeVelLoadSaveManager.Singleton.GetTempElement<UICamera>("LastSceneCamera").enabled = true;
		Destroy(transform.root.gameObject);
	}
}
