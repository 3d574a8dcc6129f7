/*
 * Values 1 and 2 equal AnimPlayMode's same names; zero has no name.
 */
namespace AC
{
	public enum AnimPlayModeBase
	{
		PlayOnceAndClamp = 1,
		Loop
	}
}
