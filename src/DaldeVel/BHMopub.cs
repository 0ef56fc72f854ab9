/*
 * Lazily created singleton that adapts MopubWrapper to AbstractAds. Initilize stores the ad unit
 * IDs and the banner layout, and it must run before any show call. ShowBanner and HideBanner
 * coordinate through IsShowing and IsCreated, so a hide requested while creation is pending takes
 * effect once creation succeeds. The converters translate the generic enums into MopubWrapper's.
 */
using GALBENO.Wrapper;

namespace DaldeVel
{
	public class BHMopub : AbstractAds
	{
		static private BHMopub singleton;
		static public BHMopub Singleton
		{
			get
			{
				if( singleton == null)
				{
					singleton = new BHMopub();
				}
				return singleton;
			}
		}


		//	Banner Info
		private string ID;
		private string TABLET_ID;
		
		//	Interstitial Info
		private string INTERSTITIAL_ID;
		private string INTERSTITIAL_TABLET_ID;
		
		//	Banner Info
		private BHBannerType type;
		private BHBannerPosition position;

		public void Initilize(	string  			ID,
		                      	string  			TABLET_ID,
                        		string 				INTERSTITIAL_ID,
                        		string 				INTERSTITIAL_TABLET_ID,
                        		BHBannerType 		type, 
                        		BHBannerPosition 	position)
		{
			this.ID 					= ID;
			this.TABLET_ID 				= TABLET_ID;
			this.INTERSTITIAL_ID 		= INTERSTITIAL_ID;
			this.INTERSTITIAL_TABLET_ID = INTERSTITIAL_TABLET_ID;
			this.type 					= type; 
			this.position 				= position;
		}

		#region BANNER
		public override void ShowBanner()
		{
			// IsShowing is set before creation starts so that the creation success callback can
			// tell whether HideBanner ran in the meantime.
			IsShowing = true;

			string adUnitId = ID;
			// Only a converted size of Size320x50 uses the phone ID. For example, _728x90 converts
			// to Size728x90 and picks TABLET_ID, while _468x60 converts to Size320x50 and keeps
			// ID.
			if( convertType(type) != BHMoPubBannerType.Size320x50)
			{
				adUnitId = TABLET_ID;
			}

			if( IsCreated == true)
			{
				MopubWrapper.ShowBanner(true);
			}
			else
			{
				MopubWrapper.CreateBanner(	adUnitId, 
                                          	convertType(type), 
                                          	convertPosition(position),
                                            () =>
				{
					IsCreated = true;
					// HideBanner was called before creation finished, so the new banner is hidden
					// at once.
					if(IsShowing == false)
					{
						HideBanner();
					}
				},()=>
				{
					if(Fail != null)
					{
						Fail();
					}
					IsCreated = false;
				});
			}
		}

		public override void HideBanner()
		{
			IsShowing = false;

			if( IsCreated == true)
			{
				MopubWrapper.ShowBanner(false);
			}
			// Clearing IsCreated means the next ShowBanner goes through CreateBanner again rather
			// than ShowBanner(true).
			IsCreated = false;
		}
		#endregion

		#region INTERSTITIAL
		public override void ShowInterstitial()
		{
			// Interstitials are requested on demand with INTERSTITIAL_ID and empty keywords.
			// SuccedInterstitial and FailInterstitial are called without null checks, so both must
			// be assigned first.
			string currentID = INTERSTITIAL_ID;
			MopubWrapper.RequestInterstitialAd(	currentID,
                                          	string.Empty,() => 
			{
				MopubWrapper.ShowInterstitialAd(currentID);
				SuccedInterstitial();
			}, () => {
				FailInterstitial();
			});

		}

		public override void SetType(BHBannerType type)
		{
			this.type = type;
		}

		public override void SetPosition(BHBannerPosition position)
		{
			this.position = position;
		}

		public override void CacheInterstitial()
		{

		}

		public override bool HasInterstitial()
		{
			// Returns true unconditionally. Availability is only known once ShowInterstitial's
			// request reports back.
			return true;
		}
		#endregion

		#region CONVERTER
		static BHMoPubAdPosition convertPosition( BHBannerPosition position)
		{
			switch( position)
			{
			case BHBannerPosition.BottomCenter:
				return BHMoPubAdPosition.BottomCenter;
			case BHBannerPosition.BottomLeft:
				return BHMoPubAdPosition.BottomLeft;
			case BHBannerPosition.BottomRight:
				return BHMoPubAdPosition.BottomRight;
			case BHBannerPosition.Centered:
				return BHMoPubAdPosition.Centered;
			case BHBannerPosition.TopCenter:
				return BHMoPubAdPosition.TopCenter;
			case BHBannerPosition.TopLeft:
				return BHMoPubAdPosition.TopLeft;
			case BHBannerPosition.TopRight:
				return BHMoPubAdPosition.TopRight;
				
			// Values outside the seven listed positions fall back to TopLeft.
			default:
				return BHMoPubAdPosition.TopLeft;
			}
		}

		static BHMoPubBannerType convertType( BHBannerType type)
		{
			switch(type)
			{
			// Sizes without a MoPub match are folded. _320x250, _768x1024 and _1024x768 become
			// Size300x250. _468x60, _240x480 and both smart banners become Size320x50, which is
			// also the fallback.
			case BHBannerType._320x250:
				return BHMoPubBannerType.Size300x250;
			case BHBannerType._320x50:
				return BHMoPubBannerType.Size320x50;
			case BHBannerType._468x60:
				return BHMoPubBannerType.Size320x50;
			case BHBannerType._728x90:
				return BHMoPubBannerType.Size728x90;
			case BHBannerType._160x600:
				return BHMoPubBannerType.Size160x600;
			case BHBannerType._300x250:
				return BHMoPubBannerType.Size300x250;
			case BHBannerType._768x1024:
				return BHMoPubBannerType.Size300x250;
			case BHBannerType._1024x768:
				return BHMoPubBannerType.Size300x250;
			case BHBannerType._240x480:
				return BHMoPubBannerType.Size320x50;
			case BHBannerType.SmartBannerLandscape:
				return BHMoPubBannerType.Size320x50;
			case BHBannerType.SmartBannerPortrait:
				return BHMoPubBannerType.Size320x50;
			}
			return BHMoPubBannerType.Size320x50;
		}
		#endregion
	}
}
