/*
 * Two graphic kinds: Normal, the zero default, or DialoguePortrait.
 */
namespace AC
{
	public enum AC_GraphicType
	{
		Normal,
		DialoguePortrait
	}
}
