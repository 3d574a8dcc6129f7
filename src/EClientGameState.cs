/// <summary>
/// Three client game states: active (0), winner (1) and loser (2).
/// </summary>
internal enum EClientGameState
{
	k_EClientGameActive,
	k_EClientGameWinner,
	k_EClientGameLoser
}
