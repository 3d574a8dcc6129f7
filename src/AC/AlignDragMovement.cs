/*
 * Two drag alignments: AlignToCamera (0, default) or AlignToPlane (1).
 */
namespace AC
{
	public enum AlignDragMovement
	{
		AlignToCamera,
		AlignToPlane
	}
}
