/*
 * Video-ad provider built on AbstractAdsVideo that delegates to the VungleWrapper singleton.
 * ShowVideo turns the wrapper's two callbacks into the base Success and Fail actions, and tests
 * those for null only when a callback fires.
 */
using System;
using GALBENO.Wrapper;

namespace DaldeVel {
	public class BHVungle: AbstractAdsVideo {

		private static BHVungle singleton;

		public BHVungle () : base()
		{
		}

		public static BHVungle Singleton 
		{
			get 
			{
				if(singleton == null)
				{
					singleton = new BHVungle();
				}
				return singleton;
			}
		}
		
		public void Initialize (string appID)
		{
			VungleWrapper.Singleton.Initialize(appID); 
		}

		public override void ShowVideo ()
		{
			VungleWrapper.Singleton.ShowVideo(
				() => { if(Success != null) Success(); },
				() => { if(Fail != null) Fail(); }
			);
		}

		public override bool HasVideo ()
		{
			return VungleWrapper.Singleton.HasVideo();
		}
		
	}
}

namespace GALBENO.Wrapper {
	
	/// <summary>
	/// Single shared access point reached only through its Singleton getter. It is used by BHVungle
	/// for initialization, showing a video and checking whether one is available.
	/// </summary>
	public class VungleWrapper {

		private static VungleWrapper singleton;

		public VungleWrapper ()
		{
		}

		public static VungleWrapper Singleton 
		{
			get 
			{
				if(singleton == null)
				{
					singleton = new VungleWrapper();
				}
				return singleton;
			}
		}

		public void Initialize (string appId)
		{
		}

		public void ShowVideo (Action Success, Action Fail)
		{
		}

		public bool HasVideo ()
		{
			return false;
		}
			
	}
}
