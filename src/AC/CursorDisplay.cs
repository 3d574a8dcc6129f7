/*
 * Three cursor display settings, Always being the zero default value.
 */
namespace AC
{
	public enum CursorDisplay
	{
		Always,
		OnlyWhenPaused,
		Never
	}
}
