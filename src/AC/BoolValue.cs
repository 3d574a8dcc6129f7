/*
 * True is 1 and False 0, so int casts match bool conventions.
 */
namespace AC
{
	public enum BoolValue
	{
		True = 1,
		False = 0
	}
}
