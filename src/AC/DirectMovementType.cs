/*
 * Two direct movement types: RelativeToCamera (0) or TankControls (1).
 */
namespace AC
{
	public enum DirectMovementType
	{
		RelativeToCamera,
		TankControls
	}
}
