namespace AC
{
	/// <summary>
	/// Two animated-camera modes: PlayWhenActive (0) or SyncWithTargetMovement (1).
	/// </summary>
	public enum AnimatedCameraType
	{
		PlayWhenActive,
		SyncWithTargetMovement
	}
}
