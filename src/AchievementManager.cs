/*
 * Builds every achievement from the JSON text asset at Resources "Constants/Achievement" and
 * routes progress events to the matching ones. Each top-level JSON key picks the achievement class
 * and holds an array of objects with id, targetProgress, xp, coins and a type-specific target.
 * Callers reach it only through Singleton. Each Achievement reads its own saved state when it is
 * built, so a rebuild restores progress from storage.
 */
using UnityEngine;
using System;
using System.Collections;

using DaldeVel.Manager;
using MOBA.JSONParser;

public class AchievementManager {
	
	private static AchievementManager singleton = null;
	private static string profile = null;
	public static AchievementManager Singleton {
		get {
			// The achievements belong to the active profile: built again when it changes.
			string active = DaldeVelLoadSaveManager.Singleton.ProfileGetCurrentActiveUser();
			// The null check also covers the first access when the active profile value is itself
			// null and so equals the initial profile field.
			if(singleton == null || profile != active) {
				profile = active;
				singleton = new AchievementManager();
			}
			return singleton;
		}
	}
	
	/// <summary>
	/// Parsed JSON config, keyed by category name.
	/// </summary>
	private Hashtable achievements;
	/// <summary>
	/// Built achievements keyed by id; Hashtable.Add throws on a repeated id, so ids must be unique
	/// across all categories.
	/// </summary>
	private Hashtable achievementList;

    public AchievementManager()
    {
        achievementList = new Hashtable();
        
        var configAchievements = Resources.Load("Constants/Achievement");
        achievements = MiniJsonExtensions.hashtableFromJson((configAchievements as TextAsset).text);
        ParseAchievements();
    }
	
	/// <summary>
	/// Visits every achievement of the given type. For COMPLETEWORLD, COMPLETELEVEL and ITEM, only
	/// achievements whose target equals the matching entry in args advance, so args must be
	/// non-null and hold targetWorld, targetLevel or targetItem. For example, COMPLETELEVEL with
	/// targetLevel 4 advances only achievements built with targetLevel 4.
	/// </summary>
	public void IncreaseProgress(Achievement.Type achievementType, 
									int value=1,
									Hashtable args = null)
    {
		foreach (DictionaryEntry item  in achievementList) {
			var achievement = item.Value as Achievement;
			if (achievement.AchievementType.Equals(achievementType)) {
				if (achievementType.Equals(Achievement.Type.COMPLETEWORLD)) {
					if (((CompleteWorldAchievement)achievement).TargetWorld.Equals(args.GetElement<int>("targetWorld"))) {
						achievement.IncreaseProgress(value);
					}
				}
				else if (achievementType.Equals(Achievement.Type.COMPLETELEVEL)) {
					if (((CompleteLevelAchievement)achievement).TargetLevel.Equals(args.GetElement<int>("targetLevel"))) {
						achievement.IncreaseProgress(value);
					}
				} 
				else if (achievementType.Equals(Achievement.Type.ITEM)) {
					// Item targets are strings, compared by value with ==.
					if (((ItemAchievement)achievement).TargetItem == args.GetElement<string>("targetItem")) {
						achievement.IncreaseProgress(value);
					}
				}
				else {
					// No specific achievement
					achievement.IncreaseProgress(value);
				}
			}
		}
	}
	
	/// <summary>
	/// A category key matching no case leaves achievement null, so its entries are skipped. Every
	/// array element must be a JSON object for the Hashtable loop variable.
	/// </summary>
	private void ParseAchievements() {
		foreach(string key in achievements.Keys) {
			ArrayList achievementsData = achievements.GetElement<ArrayList>(key);
			foreach(Hashtable achievementData in achievementsData) {
				
				Achievement achievement = null;
				
				switch(key) {
					case "CompleteLevel":
						achievement = new CompleteLevelAchievement(achievementData.GetElement<string>("id"),
																	Achievement.Type.COMPLETELEVEL,
																	achievementData.GetElement<int>("targetProgress"),
																	achievementData.GetElement<int>("targetLevel"),
																	achievementData.GetElement<int>("xp"),
																	achievementData.GetElement<int>("coins"));
					break;
					
					case "CompleteWorld":
						achievement = new CompleteWorldAchievement(achievementData.GetElement<string>("id"),
																	Achievement.Type.COMPLETEWORLD,
																	achievementData.GetElement<int>("targetProgress"),
																	achievementData.GetElement<int>("targetWorld"),
																	achievementData.GetElement<int>("xp"),
																	achievementData.GetElement<int>("coins"));
					break;
				
					case "ThreeStar":
						achievement =  new ThreeStarAchievement(achievementData.GetElement<string>("id"),
																  Achievement.Type.THREESTAR,
																  achievementData.GetElement<int>("targetProgress"),
																  achievementData.GetElement<int>("xp"),
																  achievementData.GetElement<int>("coins"));
					break;
					
					case "Item":
						achievement = new ItemAchievement(achievementData.GetElement<string>("id"),
														   Achievement.Type.ITEM,
														   achievementData.GetElement<int>("targetProgress"),
														   achievementData.GetElement<string>("targetItem"),
														   achievementData.GetElement<int>("xp"),
														   achievementData.GetElement<int>("coins"));
					break;
				}
				
				if (achievement != null) {
					achievementList.Add(achievement.Id, achievement);
				}
			}
		}
	}
}
