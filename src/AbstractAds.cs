/*
 * Base for ad providers that show banners and interstitials. Subclasses implement the abstract
 * show, hide, cache and layout calls, while this class holds the shared banner flags IsCreated and
 * IsShowing and the callbacks. Fail serves banner errors, and SuccedInterstitial and
 * FailInterstitial serve interstitial outcomes; each subclass decides when to read them.
 */
using System;

public abstract class AbstractAds
{
	private bool isCreated;
	private bool isShowing;
    
	private Action fail;

	private Action failInterstitial;
	private Action succedInterstitial;

	public abstract void ShowBanner();
	public abstract void HideBanner();
	
	public abstract void ShowInterstitial();
	public abstract void CacheInterstitial();
	public abstract bool HasInterstitial();
	
	public abstract void SetType(BHBannerType type);
	public abstract void SetPosition(BHBannerPosition type);

	public Action SuccedInterstitial
	{
		get { return succedInterstitial; }
		set { succedInterstitial = value; }
	}
	
    public Action FailInterstitial
	{
		get { return failInterstitial; }
		set { failInterstitial = value; }
	}
	
	public bool IsCreated
	{
		get { return isCreated; }
		set { isCreated = value; }
	}

	public bool IsShowing
	{
		get { return isShowing; }
		set { isShowing = value; }
	}

	public Action Fail
	{
		get { return fail; }
		set { fail = value; }
	}
}
