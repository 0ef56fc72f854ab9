/*
 * Adds a target item name to an achievement; the manager advances it only for events whose
 * targetItem string matches.
 */
using UnityEngine;
using System;

public class ItemAchievement : Achievement
{
	private string targetItem;
	
	public ItemAchievement(string  id, Type type, int targetProgress, string targetItem, int xp, int coins) : base(id, type, targetProgress, xp, coins) {
		this.targetItem = targetItem;
	}

	public string TargetItem {
		get {
			return targetItem;
		}
	}
}
