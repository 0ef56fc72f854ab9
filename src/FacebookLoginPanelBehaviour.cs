/*
 * Shows an end-of-level panel that offers a Facebook login. Play holds the panel sequence until
 * finished is set, either by a successful login or by the Next button.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using DaldeVel;
using DaldeVel.Manager;

public class FacebookLoginPanelBehaviour : IWinPanel 
{
	private bool finished;
	
	public override string Title
	{
		get 
		{
			return "endgame.win.login.title".Localize();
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
	
	public void OnLoginButtonClick()
	{
		if (!finished) 
		{
			// On success the login is logged, one consumable potion is granted and the panel ends.
			// On failure a popup shows the message and finished stays false, so the player can try
			// again.
			DaldeVelSagaManager.Singleton.LoginWithFacebook(() => {
				CandyAnalytics.Singleton.LogEvent("SocialLogin", false, null);
				C2FLoadSaveManager.AddConsumablePotionAmount(1);
				finished = true;
			}, (message) => {
				DaldeVelPopupManager.Singleton.ShowAlertPopup("popup.error.title".Localize(), message, "popup.error.button".Localize(), (go) => {}, null, null, null);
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
