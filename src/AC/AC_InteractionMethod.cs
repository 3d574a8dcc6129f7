/*
 * Three interaction methods, differing in whether interaction or hotspot comes first.
 */
namespace AC
{
	public enum AC_InteractionMethod
	{
		ContextSensitive,
		ChooseInteractionThenHotspot,
		ChooseHotspotThenInteraction
	}
}
