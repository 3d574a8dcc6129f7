/*
 * Three character methods; PlayCustom is 2 here but 1 in AnimMethodMecanim.
 */
namespace AC
{
	public enum AnimMethodCharMecanim
	{
		ChangeParameterValue,
		SetStandard,
		PlayCustom
	}
}
