/*
 * Two conversation display modes: TextOnly (0) or IconOnly (1).
 */
namespace AC
{
	public enum ConversationDisplayType
	{
		TextOnly,
		IconOnly
	}
}
