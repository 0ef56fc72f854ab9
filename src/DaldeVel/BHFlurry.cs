/*
 * Lazily created singleton that forwards events to FlurryAnalytics. Initialize has an empty body,
 * so its arguments have no effect.
 */
using System.Collections.Generic;

namespace DaldeVel
{
    public class BHFlurry
    {
        static private BHFlurry singleton;

        static public BHFlurry Singleton
        {
            get
            {
                if (singleton == null)
                    singleton = new BHFlurry();
                return singleton;
            }
        }
        
        public void Initialize(string apiKey, bool initializeAds, bool enableTestAds)
        {
        }

        public void LogEvent(string log, bool isTimed = false, Dictionary<string, string> parameters = null)
        {
            // The argument order differs from this method's: parameters come before isTimed in the
            // FlurryAnalytics call.
            FlurryAnalytics.logEvent(log, parameters, isTimed);
        }

        public void EndEvent(string log, Dictionary<string, string> parameters = null)
        {
            // Name and parameters go to endTimedEvent, which pairs with a LogEvent call made with
            // isTimed true.
            FlurryAnalytics.endTimedEvent(log, parameters);
        }
    }
}
