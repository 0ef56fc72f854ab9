/*
 * Tracks one achievement's progress toward a target count and shows the achievement popup the
 * first time progress reaches that target. Progress and the completed flag are saved under keys
 * built from the id. The constructor loads them and every progress change saves them, so a rebuilt
 * instance resumes where the last one stopped.
 */
using UnityEngine;

using DaldeVel.Manager;

public class Achievement {
		
	public enum Type {
		COMPLETELEVEL	= 0,
		COMPLETEWORLD,
		THREESTAR,
		ITEM
	};
	
	private string id;
	private Type type;
	
	private int currentProgress;
	private int targetProgress;
	
	private int xp;
	private int coins;
	
	private bool completed;
	
	/// <summary>
	/// Loading runs last, so saved progress and completion replace the zero defaults set just
	/// above.
	/// </summary>
	public Achievement(string  id, Type type, int targetProgress, int xp, int coins) {
		
		this.id = id;
		this.type = type;
		this.targetProgress = targetProgress;
        this.xp = xp;
        this.coins = coins;
		
		currentProgress = 0;
		completed = false; 
		
		LoadAchievement();
	}
	
	public string Id  {
		get {
			return id;
		}
	}
	
	public Type AchievementType {
		get {
			return type;
		}
	}
	
	/// <summary>
	/// Checking completed before isComplete makes the popup fire once: with target 3 and progress
	/// 2, adding 1 reaches 3, so the popup shows and completed becomes true, and later calls skip
	/// it.
	/// </summary>
	public virtual void IncreaseProgress(int value) {
		currentProgress += value;

		if (!completed && isComplete()) {
			DaldeVelPopupManager.Singleton.ShowAchievement(id);
		}
		
		// Saving after the check stores the completed flag that isComplete may just have set.
		SaveAchievement();
	}
	
	/// <summary>
	/// Sets completed as a side effect when the target is met, and never sets it back to false.
	/// </summary>
	public virtual bool isComplete() {
		bool result = false;
		if (currentProgress >= targetProgress) {
			result = true;
			completed = result;
		}
			
		return result;
	}
	
	private void LoadAchievement() {
		if (DaldeVelLoadSaveManager.Singleton.Contains(id + ".currentProgress", true)) {
			currentProgress = DaldeVelLoadSaveManager.Singleton.GetElement<int>(id + ".currentProgress", true);
		}
		
		if (DaldeVelLoadSaveManager.Singleton.Contains(id + ".completed", true)) {
			completed = DaldeVelLoadSaveManager.Singleton.GetElement<bool>(id + ".completed", true);
		}
	}
	
	private void SaveAchievement() {
		DaldeVelLoadSaveManager.Singleton.SetElement<int>(id + ".currentProgress", currentProgress, true);
		DaldeVelLoadSaveManager.Singleton.SetElement<bool>(id + ".completed", completed, true);
	}
}
