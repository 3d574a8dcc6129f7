/// <summary>
/// Six highlight conditions, None being the zero default value.
/// </summary>
internal enum HighLightCondition
{
	None,
	NeedChair,
	NeedLesenka,
	RemoveBigDrop,
	FleaStopHiccups,
	NeedTachkaReady
}
