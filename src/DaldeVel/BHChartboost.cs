/*
 * Lazily created singleton that maps the AbstractAds interface onto ChartboostWrapper for
 * interstitials and the more-apps page. The banner and layout overrides only write a log line.
 * With ChartboostWrapper as shown, HasInterstitial reports false.
 */
using GALBENO.Wrapper;
using UnityEngine;

namespace DaldeVel
{
    public class BHChartboost : AbstractAds
    {
        static private BHChartboost singleton;
        static public BHChartboost Singleton
        {
            get
            {
                if (singleton == null)
                    singleton = new BHChartboost();
                return singleton;

            }
            // The instance can be replaced from outside; assigning null makes the next get create
            // a fresh one.
            set { singleton = value; }
        }
        
        public void Initialize(string appID, string appSignature)
        {
            ChartboostWrapper.Init(appID, appSignature);
        }

        public void CacheMoreApps()
        {
            ChartboostWrapper.CacheMoreApps();
        }

        public void CacheMoreInterstitial()
        {
            ChartboostWrapper.CacheInterstitial();
        }

        public void ShowMoreApps()
        {
            ChartboostWrapper.ShowMoreApps();
        }

        public override void ShowBanner()
        {
            Debug.Log("Not implemented.");
        }

        public override void HideBanner()
        {
            Debug.Log("Not implemented.");
        }

        public override void ShowInterstitial()
        {
            // Passes the callback values held at call time, so callbacks assigned afterwards do
            // not reach this request.
            ChartboostWrapper.ShowInterstitial(SuccedInterstitial, FailInterstitial);
        }

        public override void SetType(BHBannerType type)
        {
            Debug.Log("Not implemented.");
        }

        public override void SetPosition(BHBannerPosition type)
        {
            Debug.Log("Not implemented.");
        }

        public override void CacheInterstitial()
        {
            ChartboostWrapper.CacheInterstitial();
        }

        public override bool HasInterstitial()
        {
            // Passes null, the same location value that CacheInterstitial uses by default.
            return ChartboostWrapper.hasCachedInterstitial(null);
        }
    }
}
