/*
 * A left mouse press on any frame loads the Game scene.
 */
using UnityEngine;

public class CutsceneController : MonoBehaviour {

	void Update()
	{
		if(Input.GetMouseButtonDown(0)) {
			Application.LoadLevel("Game");
		}
	}
}
