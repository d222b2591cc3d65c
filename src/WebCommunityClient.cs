using SytaLin;

/// <summary>
/// The community server's (PvP and ranking arena) counterpart of WebClient.
/// </summary>
public class WebCommunityClient : PacketClient<MuhanCommunityServer_RequestHandler, MuhanCommunityServer_NotifyHandler>
{
	private static WebCommunityClient m_instance;

	public static WebCommunityClient Instance
	{
		get
		{
			if(m_instance == null)
			{
				m_instance = new WebCommunityClient();
			}
			return m_instance;
		}
	}

	public WebCommunityClient() : base(2)
	{
	}
}
