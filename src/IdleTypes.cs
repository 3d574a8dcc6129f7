/// <summary>
/// Four idle variants, then All as the last value, 4.
/// </summary>
internal enum IdleTypes
{
	IdleD,
	IdleU,
	IdleDL,
	IdleUL,
	All
}
