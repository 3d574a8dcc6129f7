namespace AC
{
	/// <summary>
	/// Six animation engines, Legacy being the zero default value.
	/// </summary>
	public enum AnimationEngine
	{
		Legacy,
		Sprites2DToolkit,
		SpritesUnity,
		Mecanim,
		SpritesUnityComplex,
		Custom
	}
}
