/// <summary>
/// Holds thirteen string constants, one for each name in the Achievement enum, each called
/// achievement_ plus that name in lower case, so code holding an achievement name can pick the
/// matching identifier string here.
/// </summary>
public static class GPGSIds
{
	public const string achievement_stinky = "ACHIEVEMENT_ID_STINKY";
	public const string achievement_clumsy = "ACHIEVEMENT_ID_CLUMSY";
	public const string achievement_bully = "ACHIEVEMENT_ID_BULLY";
	public const string achievement_dj = "ACHIEVEMENT_ID_DJ";
	public const string achievement_coward = "ACHIEVEMENT_ID_COWARD";
	public const string achievement_smart = "ACHIEVEMENT_ID_SMART";
	public const string achievement_distractor = "ACHIEVEMENT_ID_DISTRACTOR";
	public const string achievement_rolypoly = "ACHIEVEMENT_ID_ROLYPOLY";
	public const string achievement_sneaky = "ACHIEVEMENT_ID_SNEAKY";
	public const string achievement_exploiter = "ACHIEVEMENT_ID_EXPLOITER";
	public const string achievement_sluggish = "ACHIEVEMENT_ID_SLUGGISH";
	public const string achievement_sycophant = "ACHIEVEMENT_ID_SYCOPHANT";
	public const string achievement_delegator = "ACHIEVEMENT_ID_DELEGATOR";
}
