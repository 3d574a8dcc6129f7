/*
 * Three camera perspectives, TwoD at 0 through ThreeD at 2.
 */
namespace AC
{
	public enum CameraPerspective
	{
		TwoD,
		TwoPointFiveD,
		ThreeD
	}
}
