/*
 * Three conversation actions, ReturnToConversation being the zero default value.
 */
namespace AC
{
	public enum ConversationAction
	{
		ReturnToConversation,
		Stop,
		RunOtherConversation
	}
}
