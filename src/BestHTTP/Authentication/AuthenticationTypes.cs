/*
 * The kinds of HTTP authentication: unknown, Basic or Digest.
 */
namespace BestHTTP.Authentication
{
	public enum AuthenticationTypes
	{
		Unknown,
		Basic,
		Digest,
	}
}
