/*
 * Static entry points through which BHMopub drives banners and interstitials, taking ad unit IDs
 * and the MoPub-specific size and position enums that BHMopub converts to.
 */
using System;
using UnityEngine;

namespace GALBENO.Wrapper
{
	public class MopubWrapper
	{
		public static void CreateBanner( 	string 				ID, 
		                           			BHMoPubBannerType 	type, 
		                           			BHMoPubAdPosition 	position, 
                                   			Action Success,
                                   			Action Fail)
		{
			Action UpdateSuccess = ()=>
            {
                Success();
            };
			
			Action UpdateFail = ()=>
            {
                Fail();
            };
		}

		/// <summary>
		/// BHMopub passes true or false here only after a banner has been created.
		/// </summary>
		public static void ShowBanner( bool show)
		{
		}
		
		public static void DestroyBanner()
		{
		}
		
		public static void RefreshAd( string keywords)
		{
		}
		
		/// <summary>
		/// BHMopub calls this with empty keywords and, from Success, shows the ad under the same
		/// adUnitId.
		/// </summary>
		public static void RequestInterstitialAd( string adUnitId, string keywords, Action Success, Action Fail)
		{
			Action UpdateSuccess = ()=>
			{
				Success();
			};
			
			Action UpdateFail = ()=>
			{
				Fail();
			};
		}
		
		public static void ShowInterstitialAd(string adUnitId)
		{
		}
	}
}
