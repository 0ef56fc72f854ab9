/*
 * Shows either the invite or the login Facebook button, depending on login state. SetFacebook
 * reactivates the object and hides the button that does not apply, either when the login state has
 * changed since the last check or when forced from Awake.
 */
using DaldeVel.Manager;
using UnityEngine;

public class SelectWorldFacebookActionControlBehaviour : MonoBehaviour
{
	bool lastState;

	void Awake()
	{
		SetFacebook(true);
	}

	void Update()
	{
		SetFacebook();
		gameObject.SetActiveRecursively(false);
	}

	private void SetFacebook(bool force = false)
	{
		if(DaldeVelSagaManager.Singleton.IsLogged != lastState || force)
		{
			lastState = DaldeVelSagaManager.Singleton.IsLogged;
			gameObject.SetActiveRecursively(true);

			if(lastState)
			{
				gameObject.transform.Find("LoginFacebookButton").gameObject.SetActiveRecursively(false);
			}
			else
			{
				gameObject.transform.Find("InviteFacebookButton").gameObject.SetActiveRecursively(false);
			}
		}
	}
}
