/*
 * Decides when to show a rate-the-app prompt and a Facebook like prompt, and performs the rate and
 * like actions. All of its counters, timestamps and flags are kept in DaldeVelLoadSaveManager.
 * Each popup check raises a stored counter on every call and fires only once the counter passes
 * NUMBER_TO_ACTIVE and both last-shown timestamps are older than HOURS_BETWEEN_REVIEW, so the two
 * prompts also keep apart from each other. The rate prompt is also gated by version: Rate stores
 * the current General.version, and counting and prompting stop until that version changes. The
 * like prompt stops for good once Liked returns true.
 */
using DaldeVel.Util;
using System;
using UnityEngine;

namespace DaldeVel.Manager
{
	public class DaldeVelRateManagerConstants
	{
		/// <summary>
		/// The counter must exceed this value, not just reach it. Starting from zero, calls one to
		/// six raise it to 6, and the seventh call is the first that can show a popup.
		/// </summary>
		public const int NUMBER_TO_ACTIVE = 5;
		/// <summary>
		/// Compared against TotalHours, so a popup shown at 12:00 blocks either prompt until just
		/// after 12:30.
		/// </summary>
		public const double HOURS_BETWEEN_REVIEW = 0.5;

	}


	public class DaldeVelRateManager
	{

		public static string ReviewLink {
			get{
				
				return DaldeVelConstantsManager.Singleton.GetElement < string > ("plugins", "Rate.link");
			}

		}
		
		/// <summary>
		/// A missing timestamp stays DateTime.MinValue, which makes the elapsed time huge so that
		/// side passes. Both the rate and the like timestamps must be old enough, which stops one
		/// prompt from following the other too closely.
		/// </summary>
		public static bool MoreThirtyMinutesLastLikeRateShow()
		{
			DateTime lastReview = DateTime.MinValue;
			if (  DaldeVelLoadSaveManager.Singleton.Contains("rate.lastReview", true) )
			{
				lastReview = DaldeVelLoadSaveManager.Singleton.GetElement < DateTime > ("rate.lastReview", true);
			}

			DateTime lastLike = DateTime.MinValue;
			if (  DaldeVelLoadSaveManager.Singleton.Contains("like.lastLikeShow", true) )
			{
				lastLike = DaldeVelLoadSaveManager.Singleton.GetElement < DateTime > ("like.lastLikeShow", true);
			}

			return  (DateTime.Now - lastReview).TotalHours > DaldeVelRateManagerConstants.HOURS_BETWEEN_REVIEW && 
					(DateTime.Now - lastLike).TotalHours > DaldeVelRateManagerConstants.HOURS_BETWEEN_REVIEW;
		}
		
		public static bool ShouldShowRatePopup()
		{
			int count = 0;
			
			if (  DaldeVelLoadSaveManager.Singleton.Contains("rate.showCount", true) )
			{
				count = DaldeVelLoadSaveManager.Singleton.GetElement < int > ("rate.showCount", true);
			}
			
			
			string lastVersion = string.Empty;
			if (  DaldeVelLoadSaveManager.Singleton.Contains("rate.lastVersion", true) )
			{
				lastVersion = DaldeVelLoadSaveManager.Singleton.GetElement < string > ("rate.lastVersion", true);
			}
			
			string currentVersion = DaldeVelConstantsManager.Singleton.GetElement < string > ("plugins", "General.version");
			
			// Once Rate has saved this version, the counter is left untouched and every call
			// returns false until General.version changes.
			if ( !currentVersion.Equals(lastVersion) )
			{
				
				// If the time gate fails, the counter keeps rising past the threshold, so the
				// popup appears on the first later call where thirty minutes have passed.
				if ( count > DaldeVelRateManagerConstants.NUMBER_TO_ACTIVE && MoreThirtyMinutesLastLikeRateShow () )
				{
					
					// Resetting the counter and stamping rate.lastReview here means a dismissed
					// prompt needs another full count and another half hour before it can return.
					count = 0;
					
					DaldeVelLoadSaveManager.Singleton.SetElement < int > ("rate.showCount", count, true);
					DaldeVelLoadSaveManager.Singleton.SetElement < DateTime > ("rate.lastReview", DateTime.Now, true);

					return true;
				} else {
					count++;

					DaldeVelLoadSaveManager.Singleton.SetElement < int > ("rate.showCount", count, true);
				}
			}
			
			return false;
		}
		
		public static bool ShouldShowLikePopup ()
		{
			if (Liked ())
			{
				return false;
			}
			
			
			int count = 0;
			
			if (  DaldeVelLoadSaveManager.Singleton.Contains("like.showCount", true) )
			{
				count = DaldeVelLoadSaveManager.Singleton.GetElement < int > ("like.showCount", true);
			}
			
			
			// Same rule as the rate prompt, with its own counter, and with no version gate.
			if ( count > DaldeVelRateManagerConstants.NUMBER_TO_ACTIVE && MoreThirtyMinutesLastLikeRateShow () )
			{
				
				count = 0;
				
				DaldeVelLoadSaveManager.Singleton.SetElement < int > ("like.showCount", count, true);
				DaldeVelLoadSaveManager.Singleton.SetElement < DateTime > ("like.lastLikeShow", DateTime.Now, true);
				return true;
			} else {
				count++;
				
				DaldeVelLoadSaveManager.Singleton.SetElement < int > ("like.showCount", count, true);
			}
			
			return false;
		}

		public static void ShowRateDialog ()
		{
			// Only the OK button calls Rate. The other button and the close callback do nothing,
			// because ShouldShowRatePopup has already reset the counter and recorded the time.
			if (  ShouldShowRatePopup() )
			{
				DaldeVelPopupManager.Singleton.ShowAlertPopup(
					"popup.rate.title".Localize(),
					"popup.rate.message".Localize(),
					"popup.rate.notnow".Localize(),
					((GameObject go) => {
					
					
				}),
					"popup.rate.ok".Localize(),
					((GameObject go) => {
					
					Rate ();
				}),
					(() => {
					
					
					
				}));
			}
			
		}

		/// <summary>
		/// Repeats the version comparison from ShouldShowRatePopup but does not touch the counter
		/// or the timestamps.
		/// </summary>
		public static bool RateAvailable ()
		{
			string lastVersion = string.Empty;
			if (  DaldeVelLoadSaveManager.Singleton.Contains("rate.lastVersion", true) )
			{
				lastVersion = DaldeVelLoadSaveManager.Singleton.GetElement < string > ("rate.lastVersion", true);
			}

			string currentVersion = DaldeVelConstantsManager.Singleton.GetElement < string > ("plugins", "General.version");

			return !currentVersion.Equals (lastVersion);
		}
		
		public static void Rate ()
		{
			
			string currentVersion = DaldeVelConstantsManager.Singleton.GetElement < string > ("plugins", "General.version");
			Application.OpenURL(ReviewLink);
			// The version is stored once the link is opened, whatever the user then does in the
			// store.
			DaldeVelLoadSaveManager.Singleton.SetElement < string > ("rate.lastVersion", currentVersion, true);
		}
		
		
		public static bool Liked ()
		{
			string key = "social.facebook.like";
			
			// The first call stores false so that the key exists for later reads.
			if (  !DaldeVelLoadSaveManager.Singleton.Contains(key, true) )
			{
				DaldeVelLoadSaveManager.Singleton.SetElement <  bool  > (key, false, true);
			}
			
			return DaldeVelLoadSaveManager.Singleton.GetElement < bool > ( key, true);
		}
		
		public static void LikeFacebook ()
		{
			string key = "social.facebook.like";
			string pageURL = DaldeVelConstantsManager.Singleton.GetElement < string > ("plugins", "Facebook.LIKE_URL");
			Application.OpenURL(pageURL);
			// The flag becomes true as soon as the page is opened, which makes ShouldShowLikePopup
			// return false on every call from then on.
			DaldeVelLoadSaveManager.Singleton.SetElement < bool > (key, true, true);
		}
	}
}
