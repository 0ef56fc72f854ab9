/*
 * Shows a panel asking for Facebook publish permission. Play enables the Next button, then checks
 * each frame until finished is set by a granted permission or by Next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DaldeVel.Manager;

public class FacebookPermissionPanelBehaviour : IWinPanel 
{
	private bool finished;
	
	public override string Title
	{
		get 
		{
			return "endgame.win.permission.title".Localize();
		}
	}
	
	public override IEnumerator Play()
	{
		UIWidget[] widgetArray = this.transform.Find("NextButton").GetComponentsInChildren<UIWidget>();
		foreach (UIWidget widget in widgetArray) 
		{
			widget.enabled = true;
		}
		
		while (!finished) 
		{
			yield return null;
		}
	}
	
	public void OnAllowButtonClick()
	{
		if (!finished) 
		{
			// The panel finishes only when permission is granted. It then saves the last level to
			// the saga with 0 and posts a beat-level feed for the current world and level. An
			// error is only logged, and the panel keeps waiting.
			DaldeVelSagaSocialFacade.GrantPublishPermission(() => {
				
				finished = true;
				
				// Save Last Level To Saga
				int lastLevel = DaldeVelLoadSaveManager.Singleton.GetLastLevel();
				DaldeVelSagaSocialFacade.SaveLastLevel(lastLevel, 0);
				
				// Feed Beat Level
				int currentWorld = DaldeVelLoadSaveManager.Singleton.GetCurrentWorld();
				int currentLevel = DaldeVelLoadSaveManager.Singleton.GetCurrentLevel();
				int scoreFeed = DaldeVelSagaSocialFacade.ConvertWorldLevelToScore(currentWorld, currentLevel);
				DaldeVelSagaSocialFacade.FeedBeatLevel(scoreFeed);
				
			}, (message) => {
				Debug.Log("Grant Publish Permission Error: " + message);
			});
		}
	}
	
	public void OnNextButtonClick()
	{
		finished = true;
		UIWidget[] widgetArray = this.transform.Find("NextButton").GetComponentsInChildren<UIWidget>();
		foreach (UIWidget widget in widgetArray) 
		{
			widget.enabled = false;
		}
	}
}
