/*
 * Per-frame driver on the persistent root object. It refreshes the ad list at most every ten
 * minutes, ticks four managers after each frame, and reacts to focus changes.
 */
using System;
using UnityEngine;
using DaldeVel.Manager;

public class BHAPIBehaviour : MonoBehaviour
{
	private DateTime lastTime = DateTime.MinValue;
	private bool updateActive;
	private void Update()
	{
		if (Time.frameCount % 25 == 0)
		{		
			// Because lastTime starts at DateTime.MinValue, the first frame that passes the
			// every-25-frames check always refreshes.
			if (((TimeSpan)(DateTime.Now - lastTime)).TotalMinutes > 10)
			{
				BHAds.Singleton.UpdateAdsList();
				lastTime = DateTime.Now;
			}
		}
	}

	private void LateUpdate()
	{
		BHIAP.Singleton.Update();
		DaldeVelSagaManager.Singleton.Update();
		DaldeVelUserManager.Singleton.Update();
		DaldeVelStoreManager.Singleton.Update();
	}
	
	private void OnApplicationFocus(bool focus)
	{
		Debug.Log("Unity side called: OnPause1 ");
		
		if(!focus){
			DaldeVelLocalizationManager.Singleton.LoadDefaultLanguage();	
		}else{
			DaldeVelSagaManager.Singleton.Focus();
		}

	}
}
