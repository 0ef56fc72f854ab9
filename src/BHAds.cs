using System;
using System.Collections.Generic;
using UnityEngine;
using DaldeVel;

/// <summary>
/// Ads of the game over the ad networks: banners (MoPub), interstitials (Chartboost) and videos (AdColony, Vungle,
/// Applifier Impact, in that order). BannerData tells whether the game wants its banner shown.
/// </summary>
public class BHAds
{
	private static BHAds singleton;
	public static BHAds Singleton
	{
		get
		{
			if (singleton == null)
			{
				singleton = new BHAds();
			}
			return singleton;
		}
	}

	private AdsData bannerData = new AdsData();
	private List<AbstractAds> interstitialAds = new List<AbstractAds> { BHChartboost.Singleton };
	private List<AbstractAdsVideo> videoAds = new List<AbstractAdsVideo> { BHAdColony.Singleton, BHVungle.Singleton, BHImpact.Singleton };

	public AdsData BannerData
	{
		get { return bannerData; }
	}

	/// <summary>
	/// The network that shows the banner.
	/// </summary>
	public AbstractAds CurrentBannerAds
	{
		get { return BHMopub.Singleton; }
	}

	#region Banner
	public void SetPosition(BHBannerPosition position)
	{
		CurrentBannerAds.SetPosition(position);
	}

	public void SetType(BHBannerType type)
	{
		CurrentBannerAds.SetType(type);
	}

	public void ShowBannerAds()
	{
		bannerData.Actived = true;
		CurrentBannerAds.ShowBanner();
	}

	public void HideBannerAds()
	{
		bannerData.Actived = false;
		CurrentBannerAds.HideBanner();
	}
	#endregion

	#region Interstitial
	public bool HasInterstitial()
	{
		return interstitialAds.Exists(ads => ads.HasInterstitial());
	}

	public void CacheInterstitial()
	{
		foreach (AbstractAds ads in interstitialAds)
		{
			ads.CacheInterstitial();
		}
	}

	/// <summary>
	/// Shows the interstitial of the first network that has one; fail when none has.
	/// </summary>
	public void ShowIntersitialAds(Action success, Action fail)
	{
		AbstractAds ads = interstitialAds.Find(a => a.HasInterstitial());
		if (ads == null)
		{
			fail();
			return;
		}
		ads.SuccedInterstitial = success;
		ads.FailInterstitial = fail;
		ads.ShowInterstitial();
	}
	#endregion

	#region Video
	public bool HasVideo()
	{
		return videoAds.Exists(ads => ads.HasVideo());
	}

	/// <summary>
	/// Shows the video of the first network that has one; success when it was watched, fail when none has one.
	/// </summary>
	public void ShowVideoAds(Action success, Action fail)
	{
		AbstractAdsVideo ads = videoAds.Find(a => a.HasVideo());
		if (ads == null)
		{
			fail();
			return;
		}
		ads.Success = success;
		ads.Fail = fail;
		ads.ShowVideo();
	}
	#endregion

	/// <summary>
	/// Called every 10 minutes by BHAPIBehaviour: asks the interstitial networks for new ads.
	/// </summary>
	public void UpdateAdsList()
	{
		CacheInterstitial();
	}
}
