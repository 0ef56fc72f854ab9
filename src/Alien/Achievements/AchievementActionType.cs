namespace Alien.Achievements {
	/// <summary>
	/// All the possible achievement actions that can be triggered in game to try to increase an achievement progress.
	/// </summary>
	public enum AchievementActionType {
		/// <summary>
		/// Win is ordinal 0, the value of an unset field.
		/// </summary>
		Win,
		CollectCoins,
		CollectFuels,
		Shock,
		Boost
	}
}
