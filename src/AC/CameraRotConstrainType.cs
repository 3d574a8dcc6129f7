/*
 * Five rotation constraints; first four match CameraLocConstrainType by name and value.
 */
namespace AC
{
	public enum CameraRotConstrainType
	{
		TargetX,
		TargetZ,
		TargetAcrossScreen,
		TargetIntoScreen,
		LookAtTarget
	}
}
