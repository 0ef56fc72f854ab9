/*
 * Four achievement constraint kinds, from Stars (value 0) to Magneto (value 3).
 */
using DaldeVel.Manager;

namespace Alien.Achievements {
	public enum AchievementConstraintType {
		Stars, BeatWorld, Levels3Stars, Magneto
	}
}
