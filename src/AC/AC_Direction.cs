/*
 * Four directions plus None, which is the zero default value.
 */
namespace AC
{
	public enum AC_Direction
	{
		None,
		Up,
		Down,
		Left,
		Right
	}
}
