/*
 * Adds a target level to an achievement; the manager advances it only for events that carry the
 * same targetLevel.
 */
using System;

public class CompleteLevelAchievement : Achievement
{
	private int targetLevel;

	public CompleteLevelAchievement(string id, Type type, int targetProgress, int targetLevel, int xp, int coins) : base(id, type, targetProgress, xp, coins) {
		this.targetLevel = targetLevel;
	}

	public int TargetLevel {
		get {
			return targetLevel;
		}
	}
}
