/*
 * Handles a click on the free-coins button: when an ad video is available it asks the player
 * through a two-choice popup and plays the video on the yes choice; otherwise it shows a
 * single-button notice.
 */
using UnityEngine;
using DaldeVel.Manager;
using DaldeVel.Util;
using DaldeVel.Util.Element.Component;

/// <summary>
/// Store free coins button behaviour.
/// </summary>
public class StoreFreeCoinsButtonBehaviour : MonoBehaviour
{
	void OnClick()
	{
		if (BHAds.Singleton.HasVideo())
		{
			DaldeVel.Manager.DaldeVelPopupManager.Singleton.ShowAlertPopup(
				"popup.freecoins.hasvideo.title".Localize(),
				"popup.freecoins.hasvideo.text".Localize(),
				"popup.freecoins.hasvideo.no".Localize(), x => {},
				"popup.freecoins.hasvideo.yes".Localize(), (x) => {
				BHAds.Singleton.ShowVideoAds(
					() => {
						// Runs as the video's first callback: reads the stored gold and writes
						// back the sum, so 100 coins become 125.
						int playerCoins = DaldeVelLoadSaveManager.Singleton.GetGold();
						DaldeVelLoadSaveManager.Singleton.SetGold(playerCoins + 25);
					}, () => {});
			}, () => {});
		}
		else
		{
			DaldeVel.Manager.DaldeVelPopupManager.Singleton.ShowAlertPopup(
				"popup.freecoins.novideo.title".Localize(),
				"popup.freecoins.novideo.text".Localize(),
				"popup.freecoins.novideo.ok".Localize(), null);
		}
	}
}
