/*
 * Three Mecanim methods: ChangeParameterValue, PlayCustom, BlendShape, numbered 0 to 2.
 */
namespace AC
{
	public enum AnimMethodMecanim
	{
		ChangeParameterValue,
		PlayCustom,
		BlendShape
	}
}
