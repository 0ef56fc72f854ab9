/*
 * When a Facebook session is already valid at Awake, hides the Facebook button and moves the Play
 * and Store buttons. Each button is shifted by the local position of its own child named
 * OnFacebookLogin, which serves as a stored offset.
 */
using UnityEngine;
using DaldeVel;
using DaldeVel.Manager;

public class BH03MenuBehaviour : MonoBehaviour
{
	void Awake()
	{
		if(BHFacebook.Singleton.isSessionValid())
		{
			OnFacebookLogin();
		}
	}
	
	private void OnFacebookLogin()
	{
		Debug.Log("Logged");
		Transform facebookButton = transform.Find("FacebookButton");
		Transform playButton = transform.Find("PlayButton");
		Transform storeButton = transform.Find("StoreButton");
		
		
		facebookButton.gameObject.SetActiveRecursively(false);
		
		Vector3 localPosition = playButton.localPosition;
		Vector3 delta = playButton.Find("OnFacebookLogin").transform.localPosition;
		
		// Example: a button at (0, -50, 0) with its marker at (0, 40, 0) ends at (0, -10, 0).
		playButton.localPosition = new Vector3(localPosition.x + delta.x, localPosition.y + delta.y, localPosition.z + delta.z);
		
		localPosition = storeButton.localPosition;
		delta = storeButton.Find("OnFacebookLogin").transform.localPosition;
		
		storeButton.localPosition = new Vector3(localPosition.x + delta.x, localPosition.y + delta.y, localPosition.z + delta.z);
	}
}
