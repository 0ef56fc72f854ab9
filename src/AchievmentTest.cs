/*
 * Component that reports progress 1 for its configured achievementID when OnClick runs.
 */
using UnityEngine;
using DaldeVel;

public class AchievmentTest : MonoBehaviour 
{
    public string achievementID;
    void OnClick ()
    {
		BHAmazonAppCircle.Singleton.UpdateAchievementProgress (achievementID, 1f);
	}
}
