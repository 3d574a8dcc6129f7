/*
 * Eleven kinds of text, Speech being the zero default value.
 */
namespace AC
{
	public enum AC_TextType
	{
		Speech,
		Hotspot,
		DialogueOption,
		InventoryItem,
		CursorIcon,
		MenuElement,
		HotspotPrefix,
		JournalEntry,
		InventoryItemProperty,
		Variable,
		Character
	}
}
