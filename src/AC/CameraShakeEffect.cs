/*
 * Five camera shake effects, Translate being the zero default value.
 */
namespace AC
{
	public enum CameraShakeEffect
	{
		Translate,
		Rotate,
		TranslateAndRotate,
		UpDownSlowly,
		UpDownShake
	}
}
