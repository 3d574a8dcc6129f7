/*
 * Eight directions: four straight at 0–3, then four diagonal at 4–7.
 */
namespace AC
{
	public enum CharDirection
	{
		Up,
		Down,
		Left,
		Right,
		UpLeft,
		DownLeft,
		UpRight,
		DownRight
	}
}
