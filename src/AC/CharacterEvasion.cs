/*
 * Three evasion settings, from None at 0 to AllCharacters at 2.
 */
namespace AC
{
	public enum CharacterEvasion
	{
		None,
		OnlyStationaryCharacters,
		AllCharacters
	}
}
