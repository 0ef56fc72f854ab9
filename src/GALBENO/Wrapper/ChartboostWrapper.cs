/*
 * Static Chartboost entry points used by BHChartboost. Every body is empty apart from
 * hasCachedInterstitial, which reports false for any location, and ShowInterstitial invokes
 * neither of its callbacks.
 */
using System;

namespace GALBENO.Wrapper
{
    public class ChartboostWrapper
    {

        public static void Init(string appId, string appSignature)
        {
            
        }

        public static void CacheMoreApps()
        {

        }

        public static void ShowMoreApps()
        {
            
        }

        public static void CacheInterstitial(string location = null)
        {
            
        }

        public static bool hasCachedInterstitial(string location)
        {
            return false;
        }

        public static void ShowInterstitial(Action success, Action fail, string location = null)
        {
            
        }
    }
}
