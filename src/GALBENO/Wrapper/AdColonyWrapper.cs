/*
 * Static pass-through to AdColony, plus Show and Offer methods that turn its global event
 * delegates into per-call callbacks. Handlers are assigned, not added, so each call replaces the
 * OnVideoFinished, OnV4VCResult or OnVideoStarted handler left by the previous one, and only the
 * latest caller hears the event. Show methods register handlers only when AdColony accepts the
 * request and otherwise call the fail callback synchronously. Offer methods register their
 * handlers before starting the offer. Overloads taking zone_id target that zone.
 */
using UnityEngine;
using System;

namespace GALBENO.Wrapper
{
	public class AdColonyWrapper
	{
		public static void Configure( string app_version, string app_id, params string[] zone_ids)
		{
			AdColony.Configure(app_version,  app_id, zone_ids);
		}

		public static bool IsVideoAvailable( string zone_id = null)
		{
			return AdColony.IsVideoAvailable(zone_id);
		}

		public static bool IsV4VCAvailable( string zone_id = null )
		{
			return AdColony.IsV4VCAvailable(zone_id);
		}

		public static string GetDeviceID()
		{
			return AdColony.GetDeviceID();
		}

		public static string GetOpenUDID()
		{
			return AdColony.GetOpenUDID();
		}

		public static string GetODIN1()
		{
			return AdColony.GetODIN1();
		}

		public static int GetV4VCAmount()
		{
			return AdColony.GetV4VCAmount();
		}

		public static int GetV4VCAmount( string zone_id )
		{
			return AdColony.GetV4VCAmount(zone_id);
		}

		public static string GetV4VCName()
		{
			return AdColony.GetV4VCName();
		}

		public static string GetV4VCName( string zone_id )
		{
			return AdColony.GetV4VCName(zone_id);
		}

		public static void ShowVideoAd(Action VideoFinished, Action VideoFail)
		{
			// This resolves to the private parameterless ShowVideoAd, not to this method. Its
			// result decides between registering VideoFinished and calling VideoFail at once.
			if(ShowVideoAd())
			{
				// VideoFinished is captured and called without a null check, so it must be
				// non-null when the event fires.
				AdColony.OnVideoFinished = () => 
				{
					VideoFinished();
				};
			}
			else
			{
				VideoFail();
			}
		}

		public static void ShowVideoAd( string zone_id, Action VideoFinished, Action VideoFail)
		{
			if(ShowVideoAd(zone_id))
			{
				AdColony.OnVideoFinished = () => 
				{
					VideoFinished();
				};
			}
			else
			{
				VideoFail();
			}
		}

		public static void ShowV4VC(bool popup_result,Action VideoFinished, Action VideoFail,Action<bool, string, int> V4VCResult)
		{
			// Only OnVideoFinished and OnV4VCResult are replaced here; OnVideoStarted keeps
			// whatever an earlier Offer call assigned.
			if(AdColony.ShowV4VC(popup_result))
			{
				AdColony.OnVideoFinished = () => 
				{
					VideoFinished();
				};

				AdColony.OnV4VCResult = (bool success, string name, int amount) => 
				{
					V4VCResult(success, name, amount);
				};
			}
			else
			{
				VideoFail();
			}
		}

		public static void ShowV4VC( bool popup_result, string zone_id, Action VideoFinished, Action VideoFail,Action<bool, string, int> V4VCResult)
		{
			if(AdColony.ShowV4VC(popup_result, zone_id))
			{
				AdColony.OnVideoFinished = () => 
				{
					VideoFinished();
				};
				
				AdColony.OnV4VCResult = (bool success, string name, int amount) => 
				{
					V4VCResult(success, name, amount);
				};
			}
			else
			{
				VideoFail();
			}
		}

		public static void OfferV4VC(bool popup_result,Action VideoStart,Action VideoFinished,Action<bool, string, int> V4VCResult)
		{
			AdColony.OnVideoFinished = () => 
			{
				VideoFinished();
			};
			
			AdColony.OnV4VCResult = (bool success, string name, int amount) => 
			{
				V4VCResult(success, name, amount);
			};
			
			// VideoStart, VideoFinished and V4VCResult are each called without a null check when
			// their event fires, so all three must be non-null.
			AdColony.OnVideoStarted = () => 
			{
				VideoStart();
			};
			AdColony.OfferV4VC(popup_result);
		}

		public static void OfferV4VC( bool popup_result, string zone_id,Action VideoStart,Action VideoFinished,Action<bool, string, int> V4VCResult)
		{
			AdColony.OnVideoFinished = () => 
			{
				VideoFinished();
			};
			
			AdColony.OnV4VCResult = (bool success, string name, int amount) => 
			{
				V4VCResult(success, name, amount);
			};

			AdColony.OnVideoStarted = () => 
			{
				VideoStart();
			};
			AdColony.OfferV4VC(popup_result, zone_id);
		}

		static private	bool	ShowV4VC( 	bool popup_result	)	
		{
			return AdColony.ShowV4VC(popup_result);
		}

		static private 	bool	ShowV4VC( 	bool popup_result,	string zone_id	)
		{
			return AdColony.ShowV4VC(popup_result, zone_id);
		}

		static private bool ShowVideoAd()
		{
			return AdColony.ShowVideoAd();
		}

		static private bool ShowVideoAd( string zone_id )
		{
			return AdColony.ShowVideoAd(zone_id);
		}


	}
}
