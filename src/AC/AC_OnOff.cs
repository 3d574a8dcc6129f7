/*
 * On is 0 and Off is 1, the reverse of a bool-to-int cast.
 */
namespace AC
{
	public enum AC_OnOff
	{
		On,
		Off
	}
}
