/*
 * Seven sources a label's text can come from; Normal is default.
 */
namespace AC
{
	public enum AC_LabelType
	{
		Normal,
		Hotspot,
		DialogueLine,
		DialogueSpeaker,
		GlobalVariable,
		ActiveSaveProfile,
		InventoryProperty
	}
}
