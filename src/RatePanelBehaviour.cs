/*
 * Shows a panel asking the player to rate the game. Play enables the Next button and waits until
 * Rate or Next sets finished.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using DaldeVel.Manager;

public class RatePanelBehaviour : IWinPanel 
{	private bool finished;
	
	public override string Title
	{
		get 
		{
			return "endgame.win.rate.title".Localize();
		}
	}
	
	/// <summary>
	/// Sets the rate button's icon to a fixed sprite and resizes it to that sprite's pixel size.
	/// </summary>
	void Awake()
	{
		UISprite sprite = this.transform.Find("Content/RateButton/Sprite").GetComponent<UISprite>();
		sprite.spriteName = "General/Icons/amazon";
		sprite.MakePixelPerfect();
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
	
	public void OnRateButtonClick()
	{
		// Triggers rating at most once and ends the panel straight away.
		if (!finished)
		{
			DaldeVelRateManager.Rate();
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
