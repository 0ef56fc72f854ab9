/*
 * Lazily created singleton for achievement reporting. Initialize and UpdateAchievementProgress
 * have empty bodies, so calls such as the one from AchievmentTest return without any effect.
 */
using UnityEngine;

namespace DaldeVel
{
    public class BHAmazonAppCircle
    {
        static private BHAmazonAppCircle singleton;
        static public BHAmazonAppCircle Singleton
        {
            get
            {
                if (singleton == null)
                    singleton = new BHAmazonAppCircle();

                return singleton;
            }
        }

        bool loaded = false;
        
        public void Initialize()
        {
        }

        public void UpdateAchievementProgress(string id, float progress)
        {
        }
    }
}
