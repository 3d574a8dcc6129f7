/*
 * Three results of double-clicking a hotspot, MakesPlayerRun being zero.
 */
namespace AC
{
	public enum DoubleClickingHotspot
	{
		MakesPlayerRun,
		TriggersInteractionInstantly,
		DoesNothing
	}
}
