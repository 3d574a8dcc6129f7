/*
 * Three animation methods: PlayCustom, StopCustom or BlendShape, numbered 0–2.
 */
namespace AC
{
	public enum AnimMethod
	{
		PlayCustom,
		StopCustom,
		BlendShape
	}
}
