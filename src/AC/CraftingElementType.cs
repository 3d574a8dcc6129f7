/*
 * Two crafting element kinds: Ingredients (0) or Output (1).
 */
namespace AC
{
	public enum CraftingElementType
	{
		Ingredients,
		Output
	}
}
