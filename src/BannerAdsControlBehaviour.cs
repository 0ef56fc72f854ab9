using UnityEngine;

using DaldeVel.Manager;

/// <summary>
/// Shows the banner ad while this object lives if the player has ads, and otherwise removes the
/// object. The widget stays visible only until the banner reports that it has been created.
/// </summary>
public class BannerAdsControlBehaviour : MonoBehaviour {
	
	public BHBannerPosition Position;

	public BHBannerType TypePhone;
	public BHBannerType TypeTablet = BHBannerType._728x90;
	
	private UIWidget widget;
	
	void Awake() {
		BHBannerType bannerType = TypePhone;
		widget = GetComponent<UIWidget>();
		
		if (DaldeVelLoadSaveManager.Singleton.HasAds()) {
            BHAds.Singleton.SetPosition(Position);
            BHAds.Singleton.SetType(bannerType);
            BHAds.Singleton.ShowBannerAds();
        } else {
            // Destroying here still runs OnDestroy, which hides the banner.
            Destroy(gameObject);
        }
    }

    void Update() {
		if (BHAds.Singleton.CurrentBannerAds != null) {
        	// While there is no banner object, the widget keeps whatever state it had last.
        	widget.enabled = !BHAds.Singleton.CurrentBannerAds.IsCreated;
		}
	}
	
	void OnDestroy() {
		BHAds.Singleton.HideBannerAds();
	}
}
