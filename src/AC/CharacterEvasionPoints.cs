/*
 * Evasion point counts as names; Four's value is 0, not 4.
 */
namespace AC
{
	public enum CharacterEvasionPoints
	{
		Four,
		Eight,
		Sixteen
	}
}
