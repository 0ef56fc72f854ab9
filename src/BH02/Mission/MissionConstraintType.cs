namespace BH02.Mission {
	/// <summary>
	/// All the possible mission constraints that can be triggered in game to try to increase an mission progress.
	/// </summary>
	public enum MissionConstraintType {
		/// <summary>
		/// Height is 0, the default for any unassigned constraint field.
		/// </summary>
		Height, Distance, Duration, Powerup, DistanceInterval, Region, Head, LessDistance, OutDistance, LessDistanceWithDuration,
		Friends, Upgradable, PotionCombination, World
	}
}
