/*
 * Three ways a 2D frame can be flipped; None is the zero default.
 */
namespace AC
{
	public enum AC_2DFrameFlipping
	{
		None,
		LeftMirrorsRight,
		RightMirrorsLeft
	}
}
