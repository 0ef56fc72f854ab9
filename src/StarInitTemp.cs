/*
 * At level start, logs a LevelStart analytics event and stores the UTC start time, which
 * WinControlBehaviour turns into TimeSeconds. It also records the level's existing star count as
 * starOnInit.
 */
using UnityEngine;
using System.Collections.Generic;
using DaldeVel;
using DaldeVel.Manager;

public class StarInitTemp : MonoBehaviour 
{
	void Start()
	{
		// Send Analytics
		Dictionary<string, string> levelParam = new Dictionary<string, string>();
		levelParam.Add("Level", DaldeVelLoadSaveManager.Singleton.GetCurrentAnalyticsLevel() + "");
		CandyAnalytics.Singleton.LogEvent("LevelStart", false, levelParam);
		
		// Track time play
		DaldeVelLoadSaveManager.Singleton.SetTempElement<System.DateTime>("TimeOnGameStart", System.DateTime.UtcNow);
		
		
		DaldeVelLoadSaveManager.Singleton.SetTempElement<int>("starOnInit", DaldeVelLoadSaveManager.Singleton.GetStarsLevel(DaldeVelLoadSaveManager.Singleton.GetCurrentWorld(), DaldeVelLoadSaveManager.Singleton.GetCurrentLevel()));
	}
	
	void OnApplicationQuit()
	{
		// Quitting the application while this object exists calls LostLife on the saga manager.
		DaldeVelSagaManager.Singleton.LostLife();
	}
}
