/*
 * On click, starts a Facebook login. Success does nothing further, and failure shows a localized
 * error popup with the message.
 */
using UnityEngine;
using DaldeVel.Manager;

public class GeneralLoginFacebookButtonBehaviour : MonoBehaviour 
{
	void OnClick()
	{
		DaldeVelSagaManager.Singleton.LoginWithFacebook(() => {
		}, (message) => {
			DaldeVelPopupManager.Singleton.ShowAlertPopup("popup.error.title".Localize(), message, "popup.error.button".Localize(), (go) => {}, null, null, null);
		});
	}
}
