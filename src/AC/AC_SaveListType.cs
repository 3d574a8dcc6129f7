/*
 * Three save-list modes: Save (0), Load (1) or Import (2).
 */
namespace AC
{
	public enum AC_SaveListType
	{
		Save,
		Load,
		Import
	}
}
