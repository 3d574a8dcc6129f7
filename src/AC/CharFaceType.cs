/*
 * Two parts a character can face with: Body (0) or Head (1).
 */
namespace AC
{
	public enum CharFaceType
	{
		Body,
		Head
	}
}
