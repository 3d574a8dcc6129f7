/// <summary>
/// Thirteen achievements, each matching an achievement_ constant in GPGSIds by name.
/// </summary>
public enum Achievement
{
	clumsy,
	stinky,
	coward,
	bully,
	delegator,
	rolypoly,
	distractor,
	sneaky,
	exploiter,
	DJ,
	sycophant,
	smart,
	sluggish
}
