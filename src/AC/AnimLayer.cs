/*
 * Eight animation layers numbered from Base at 0 to Mouth at 7.
 */
namespace AC
{
	public enum AnimLayer
	{
		Base,
		UpperBody,
		LeftArm,
		RightArm,
		Neck,
		Head,
		Face,
		Mouth
	}
}
