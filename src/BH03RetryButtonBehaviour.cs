/*
 * Clicking reloads the GenericLevel scene, restarting the level from scratch.
 */
using UnityEngine;

public class BH03RetryButtonBehaviour : MonoBehaviour
{
	void OnClick()
	{
		Application.LoadLevel("GenericLevel");
	}
}
