/*
 * Achievement constraint contract: Check reports whether a Hashtable of data passes, and Reset
 * takes no input.
 */
using System.Collections;

namespace Alien.Achievements {
	public interface IAchievementConstraint {
		bool Check(Hashtable data);
		void Reset();
	}
}
