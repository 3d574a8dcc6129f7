/*
 * Four coordinates with W first, so W is 0 and X 1.
 */
namespace AC
{
	public enum Coord
	{
		W,
		X,
		Y,
		Z
	}
}
