/*
 * Two ways to pick a scene: Number (0) or Name (1).
 */
namespace AC
{
	public enum ChooseSceneBy
	{
		Number,
		Name
	}
}
