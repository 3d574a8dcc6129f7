/*
 * Two ways to change navigation: ChangeNavMesh (0) or ChangeNumberOfHoles (1).
 */
namespace AC
{
	public enum ChangeNavMeshMethod
	{
		ChangeNavMesh,
		ChangeNumberOfHoles
	}
}
