/*
 * Two visibility checks: InScene (0) or InCamera (1).
 */
namespace AC
{
	public enum CheckVisState
	{
		InScene,
		InCamera
	}
}
