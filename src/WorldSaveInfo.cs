using UnityEngine;

/// <summary>
/// A container for other objects in the save hierarchie serving the objects which are exclusive for a whole world.
/// </summary>
public class WorldSaveInfo {
    
    private bool unlockBought;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="WorldSaveInfo"/> class.
	/// </summary>
	public WorldSaveInfo() {
		// A fresh instance reads as not bought. The setter does no checks, so the stored flag is
		// whatever was last assigned.
		unlockBought = false;
	}
	
	/// <summary>
	/// Gets a value indicating whether the user bought the world unlock to play the levels in demo mode or not.
	/// </summary>
	/// <value><c>true</c> if the user bought the world; otherwise, <c>false</c>.</value>
	public bool UnlockBought {
		get {
			return this.unlockBought;
		}
		set {
			this.unlockBought = value;
		}
	}
}
