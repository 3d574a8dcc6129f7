/*
 * Four timer sources, Conversation being the zero default value.
 */
namespace AC
{
	public enum AC_TimerType
	{
		Conversation,
		QuickTimeEventProgress,
		QuickTimeEventRemaining,
		LoadingProgress
	}
}
