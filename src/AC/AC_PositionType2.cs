/*
 * Three position modes; Aligned is 0 here but 1 in AC_PositionType.
 */
using System;

namespace AC
{
	[Serializable]
	public enum AC_PositionType2
	{
		Aligned,
		AbsolutePixels,
		RelativeToMenuSize
	}
}
