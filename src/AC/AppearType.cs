namespace AC
{
	/// <summary>
	/// Eleven conditions for appearing, Manual being the zero default value.
	/// </summary>
	public enum AppearType
	{
		Manual,
		MouseOver,
		DuringConversation,
		OnInputKey,
		OnInteraction,
		OnHotspot,
		WhenSpeechPlays,
		DuringGameplay,
		OnContainer,
		WhileLoading,
		DuringCutscene
	}
}
