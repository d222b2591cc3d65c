/*
 * Names the connection lifecycle states, the HTTP request methods, and the HTTP and WebSocket
 * protocol kinds.
 */
namespace BestHTTP
{
	internal enum HTTPConnectionStates
	{
		Initial,
		Processing,
		Redirected,
		Upgraded,
		WaitForProtocolShutdown,
		WaitForRecycle,
		Free,
		Closed,
	}

	public enum HTTPMethods
	{
		Get,
		Head,
		Post,
		Put,
		Delete,
		Patch,
	}

	internal enum SupportedProtocols
	{
		HTTP,
		WebSocket,
	}
}
