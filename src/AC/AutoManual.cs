/*
 * Two-way choice between Automatic (0) and Manual (1).
 */
namespace AC
{
	public enum AutoManual
	{
		Automatic,
		Manual
	}
}
