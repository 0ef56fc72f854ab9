/*
 * Shows a panel inviting a Facebook like. Play enables the Next button and waits until finished is
 * set by Like or Next.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using DaldeVel.Manager;

public class LikeFacebookPanelBehaviour : IWinPanel 
{
	private bool finished;
	
	public override string Title
	{
		get 
		{
			return "endgame.win.like.title".Localize();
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
	
	public void OnLikeButtonClick()
	{
		// Sends the like request once and ends the panel at once, without waiting for any result.
		if (!finished) 
		{
			DaldeVelRateManager.LikeFacebook();
			finished = true;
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
