/*
 * Two UI bases for cycling: Button (0) or Dropdown (1).
 */
namespace AC
{
	public enum CycleUIBasis
	{
		Button,
		Dropdown
	}
}
