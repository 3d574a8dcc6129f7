/*
 * Two editor layouts for actions, horizontal or vertical; marked Serializable.
 */
using System;

namespace AC
{
	[Serializable]
	public enum DisplayActionsInEditor
	{
		ArrangedHorizontally,
		ArrangedVertically
	}
}
