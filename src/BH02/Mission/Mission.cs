namespace BH02.Mission {
	/// <summary>
	/// A mission the player works on.
	/// </summary>
	public class Mission {
		private bool isComplete;

		public bool IsComplete {
			get { return isComplete; }
		}
	}
}
