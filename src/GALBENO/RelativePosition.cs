/*
 * Horizontal and vertical placement choices, three each, with Center in the middle of both.
 */
namespace GALBENO {
	public enum RelativeXPosition {
		Left, Center, Right
	}

	public enum RelativeYPosition {
		Top, Center, Bottom
	}
}
