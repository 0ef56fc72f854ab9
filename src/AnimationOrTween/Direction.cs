namespace AnimationOrTween {
	/// <summary>
	/// Tween direction used when playing the tweened the animation.
	/// </summary>
	
	public enum Direction {
		/// <summary>
		/// Reverse and Forward are -1 and 1, so the int is a sign; Toggle is 0.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
