/*
 * Two bool comparisons: EqualTo (0) or NotEqualTo (1).
 */
namespace AC
{
	public enum BoolCondition
	{
		EqualTo,
		NotEqualTo
	}
}
