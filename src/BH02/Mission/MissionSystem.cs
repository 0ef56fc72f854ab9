using System.Collections.Generic;

namespace BH02.Mission {
	/// <summary>
	/// The player's current missions (CandyMaze has none).
	/// </summary>
	public class MissionSystem {
		private static MissionSystem singleton;
		public static MissionSystem Singleton {
			get {
				if (singleton == null) {
					singleton = new MissionSystem();
				}
				return singleton;
			}
		}

		private List<Mission> currentMissions = new List<Mission>();

		public List<Mission> CurrentMissions {
			get { return currentMissions; }
		}
	}
}
