/*
 * Adds a target world to an achievement; the manager advances it only for events that carry the
 * same targetWorld.
 */
using System;

public class CompleteWorldAchievement : Achievement
{
	private int targetWorld;
	
	public CompleteWorldAchievement(string id, Type type, int targetProgress, int targetWorld, int xp, int coins) : base(id, type, targetProgress, xp, coins) {
		this.targetWorld = targetWorld;
	}

	public int TargetWorld {
		get {
			return targetWorld;
		}
	}
}
