/*
 * Two cursor rendering modes; TutorialController sets Software after its tutorial.
 */
namespace AC
{
	public enum CursorRendering
	{
		Software,
		Hardware
	}
}
