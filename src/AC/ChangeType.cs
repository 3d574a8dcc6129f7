/*
 * Two change kinds: Enable (0) or Disable (1).
 */
namespace AC
{
	public enum ChangeType
	{
		Enable,
		Disable
	}
}
