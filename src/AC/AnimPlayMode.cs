/*
 * Three play modes; PlayOnceAndClamp is 1 and Loop is 2.
 */
namespace AC
{
	public enum AnimPlayMode
	{
		PlayOnce,
		PlayOnceAndClamp,
		Loop
	}
}
