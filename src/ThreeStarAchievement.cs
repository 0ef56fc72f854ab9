/*
 * Adds no target, so each THREESTAR event advances every THREESTAR achievement.
 */
using System;

public class ThreeStarAchievement : Achievement
{
    public ThreeStarAchievement(string id, Type type, int targetProgress, int xp, int coins)
        : base(id, type, targetProgress, xp, coins)
    {
    }
}
