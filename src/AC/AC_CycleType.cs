/*
 * Three sources a cycle can draw from, Language being the zero default.
 */
namespace AC
{
	public enum AC_CycleType
	{
		Language,
		CustomScript,
		Variable
	}
}
