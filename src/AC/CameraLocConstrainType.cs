/*
 * Six camera position constraints, TargetX being the zero default value.
 */
namespace AC
{
	public enum CameraLocConstrainType
	{
		TargetX,
		TargetZ,
		TargetAcrossScreen,
		TargetIntoScreen,
		SideScrolling,
		TargetHeight
	}
}
