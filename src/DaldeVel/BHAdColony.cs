/*
 * Lazily created singleton that adapts AdColonyWrapper to AbstractAdsVideo, muting
 * DaldeVelMusicManager while a video plays.
 */
using UnityEngine;
using GALBENO.Wrapper;
using DaldeVel.Manager;

namespace DaldeVel
{
	public class BHAdColony : AbstractAdsVideo
	{
		static private BHAdColony singleton;
		static public BHAdColony Singleton
		{
			get
			{
				if(singleton == null)
				{
					singleton = new BHAdColony();
				}
				return singleton;
			}
		}

		public void Initialize(string app_version, string app_id, string[] zoneids)
		{
			AdColonyWrapper.Configure(app_version, app_id, zoneids);
		}

		public override void ShowVideo()
		{
			// Music is muted before the request and both callbacks unmute it. That includes the
			// failure path, which the wrapper runs at once when no ad is shown.
			DaldeVelMusicManager.Singleton.Mute = true;
			AdColonyWrapper.ShowVideoAd(() => 
			{
				DaldeVelMusicManager.Singleton.Mute = false;

				if(Success != null)
				{
					Success();
				}
			},() =>
			{
				DaldeVelMusicManager.Singleton.Mute = false;
				if(Fail != null)
				{
					Fail();
				}
			});
		}

		public override bool HasVideo()
		{
			return AdColonyWrapper.IsVideoAvailable();
		}
	}
}
