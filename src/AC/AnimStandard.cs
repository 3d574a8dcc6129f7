namespace AC
{
	/// <summary>
	/// Four standard animations, Idle at 0 through Talk at 3.
	/// </summary>
	public enum AnimStandard
	{
		Idle,
		Walk,
		Run,
		Talk
	}
}
