/*
 * Hides the banner while this object exists, and on destroy shows it again only if it was active
 * at Awake.
 */
using UnityEngine;

public class StoreBannerAdsControlBehaviour : MonoBehaviour {

	private bool isShowing;
	
	void Awake () {
		isShowing = BHAds.Singleton.BannerData.Actived;
		
		BHAds.Singleton.HideBannerAds();		
	}

	void OnDestroy() {
		if (isShowing) {
			BHAds.Singleton.ShowBannerAds();
		}
	}
}
