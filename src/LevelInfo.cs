using UnityEngine;

/// <summary>
/// A container for level related informations in C2F save games.
/// </summary>
public class LevelInfo {
    
	private bool completed;
	private int stars;
	private int highscore;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="LevelInfo"/> class.
	/// </summary>
	public LevelInfo() {
		// A new entry stands for an unplayed level. The setters below do no range checks, so stars
		// and highscore hold whatever the caller stores.
		completed   = false;
		highscore   = 0;
		stars       = 0;
	}
	
	/// <summary>
	/// Gets or sets a value indicating whether the user completed the level.
	/// </summary>
	/// <value><c>true</c> if completed; otherwise, <c>false</c>.</value>
	public bool Completed {
		get {
			return this.completed;
		}
		set {
			this.completed	= value;
		}
	}
	
	/// <summary>
	/// Gets or sets the amount of stars which are earned by the user playing the level.
	/// </summary>
	/// <value>The stars.</value>
	public int Stars {
		get {
			return this.stars;
		}
		set {
			this.stars		= value;
		}
	}
	
	/// <summary>
	/// Gets or sets the highscore.
	/// </summary>
	/// <value>The highscore.</value>
	public int Highscore {
		get {
			return this.highscore;
		}
		set {
			this.highscore	= value;
		}
	}
}
