/*
 * Four navigation methods, UnityNavigation being the zero default value.
 */
namespace AC
{
	public enum AC_NavigationMethod
	{
		UnityNavigation,
		meshCollider,
		PolygonCollider,
		Custom
	}
}
