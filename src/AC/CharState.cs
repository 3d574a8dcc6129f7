/*
 * Four character states, Idle being the zero default value.
 */
namespace AC
{
	public enum CharState
	{
		Idle,
		Custom,
		Move,
		Decelerate
	}
}
