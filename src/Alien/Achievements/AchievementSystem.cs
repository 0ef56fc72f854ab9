using UnityEngine;

namespace Alien.Achievements {
	/// <summary>
	/// Reports achievements to the platform's social service (Game Center).
	/// </summary>
	public class AchievementSystem {
		private static AchievementSystem singleton;
		public static AchievementSystem Singleton {
			get {
				if (singleton == null) {
					singleton = new AchievementSystem();
				}
				return singleton;
			}
		}

		public void ReportSocialAchievement(AbstractAchievement achievement) {
			Social.ReportProgress(achievement.id, 100.0, (bool success) => {
				Debug.Log("Achievement " + achievement.Description + " reported: " + success);
			});
		}
	}
}
