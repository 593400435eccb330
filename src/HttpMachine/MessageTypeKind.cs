/*
 * Tells whether a parsed HTTP message is a request or a response.
 */
namespace HttpMachine
{
	public enum MessageTypeKind
	{
		Request,
		Response
	}
}
