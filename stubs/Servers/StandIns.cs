// Stands in for the network between the game and its outside servers: one loopback HTTP proxy that hands each request to the stand-in of the host it names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Servers
{
	/// <summary>
	/// Start() opens the proxy on a free loopback port and returns its URL; with HTTP_PROXY set to that URL the
	/// engine's WWW and the chat WebSocket reach the stand-ins under the host names the game uses.
	/// </summary>
	public static class StandIns
	{
		public static readonly string ContentHost = new Uri(CSApi.start_server_url).Host;
		public static readonly string GameHost = new Uri(SytaLin.MuhanServerURL.Muhan_Dev).Host;
		public const string CommunityServerURL = "http://www.community-server.example";
		public const string ChattingServerURL = "ws://www.chat-server.example/Chatting";
		public const string PatchServerURL = "http://www.patch-server.example";

		private static TcpListener s_listener;
		private static int s_port;

		/// <summary>
		/// A second call returns the running proxy: HttpClient keeps the proxy it first used for the whole process, so a start
		/// after Stop opens the same port again. Opening it reads the game server's accounts file.
		/// </summary>
		public static string Start()
		{
			if (s_listener == null)
			{
				GameServer.ReadAccounts();
				TcpListener listener = new TcpListener(IPAddress.Loopback, s_port);
				listener.Start();
				s_port = ((IPEndPoint)listener.LocalEndpoint).Port;
				s_listener = listener;
				Task.Run(() => Accept(listener));
			}
			return "http://127.0.0.1:" + ((IPEndPoint)s_listener.LocalEndpoint).Port;
		}

		public static void Stop()
		{
			s_listener?.Stop();
			s_listener = null;
			ChatServer.CloseAll();
		}

		private static async Task Accept(TcpListener listener)
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = await listener.AcceptTcpClientAsync();
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => Serve(client));
			}
		}

		private static async Task Serve(TcpClient client)
		{
			using (client)
			{
				Stream stream = client.GetStream();
				string tunnelHost = null;
				try
				{
					HttpRequest request;
					while ((request = await HttpRequest.Read(stream, tunnelHost)) != null)
					{
						if (request.Method == "CONNECT")
						{
							tunnelHost = request.Target.Split(':')[0];
							await Write(stream, "HTTP/1.1 200 Connection established\r\n\r\n");
						}
						else if (string.Equals(request.Header("Upgrade"), "websocket", StringComparison.OrdinalIgnoreCase))
						{
							await ChatServer.Join(stream, request);
							return;
						}
						else
						{
							HttpResponse response;
							try
							{
								response = Dispatch(request);
							}
							catch (Exception exception)
							{
								response = new HttpResponse(500, "text/plain", Encoding.UTF8.GetBytes(exception.ToString()));
							}
							await Reply(stream, response);
						}
					}
				}
				catch (IOException)
				{
				}
			}
		}

		private static HttpResponse Dispatch(HttpRequest request)
		{
			string host = request.Url.Host;
			if (host == ContentHost)
			{
				return ContentServer.Handle(request);
			}
			if (host == new Uri(PatchServerURL).Host)
			{
				return PatchHost.Handle(request);
			}
			if (host == GameHost)
			{
				return GameServer.Handle(request, typeof(SytaLin.MuhanServer_RequestHandler), typeof(SytaLin.MuhanServer_NotifyHandler));
			}
			if (host == new Uri(CommunityServerURL).Host)
			{
				return GameServer.Handle(request, typeof(SytaLin.MuhanCommunityServer_RequestHandler), typeof(SytaLin.MuhanCommunityServer_NotifyHandler));
			}
			return new HttpResponse(404, "text/plain", Encoding.UTF8.GetBytes("No stand-in for " + host));
		}

		private static async Task Reply(Stream stream, HttpResponse response)
		{
			await Write(stream, "HTTP/1.1 " + response.Status + " " + (response.Status == 200 ? "OK" : "Error") + "\r\nContent-Type: " + response.ContentType
				+ "\r\nContent-Length: " + response.Body.Length + "\r\n\r\n");
			await stream.WriteAsync(response.Body, 0, response.Body.Length);
		}

		internal static Task Write(Stream stream, string text)
		{
			byte[] bytes = Encoding.ASCII.GetBytes(text);
			return stream.WriteAsync(bytes, 0, bytes.Length);
		}
	}

	public class HttpResponse
	{
		public int Status;
		public string ContentType;
		public byte[] Body;

		public HttpResponse(int status, string contentType, byte[] body)
		{
			Status = status;
			ContentType = contentType;
			Body = body;
		}

		public static HttpResponse Text(string text)
		{
			return new HttpResponse(200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text));
		}
	}

	/// <summary>
	/// One HTTP/1.1 request as a proxy receives it: an absolute URI, or a path inside a CONNECT tunnel.
	/// </summary>
	public class HttpRequest
	{
		public string Method;
		public string Target;
		public Uri Url;
		public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public byte[] Body;

		public string Header(string name)
		{
			string value;
			return Headers.TryGetValue(name, out value) ? value : null;
		}

		/// <summary>
		/// The fields of an application/x-www-form-urlencoded body.
		/// </summary>
		public Dictionary<string, string> Form()
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in Encoding.UTF8.GetString(Body).Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = pair.Split('=', 2);
				form[WebUtility.UrlDecode(parts[0])] = parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : string.Empty;
			}
			return form;
		}

		public static async Task<HttpRequest> Read(Stream stream, string tunnelHost)
		{
			string head = await ReadHead(stream);
			if (head == null)
			{
				return null;
			}
			string[] lines = head.Split("\r\n");
			string[] requestLine = lines[0].Split(' ');
			HttpRequest request = new HttpRequest();
			request.Method = requestLine[0];
			request.Target = requestLine[1];
			for (int i = 1; i < lines.Length; ++i)
			{
				int colon = lines[i].IndexOf(':');
				if (colon > 0)
				{
					request.Headers[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim();
				}
			}
			if (request.Method != "CONNECT")
			{
				request.Url = request.Target.StartsWith("/") ? new Uri("http://" + (tunnelHost ?? request.Header("Host")) + request.Target) : new Uri(request.Target);
			}
			request.Body = new byte[int.Parse(request.Header("Content-Length") ?? "0")];
			await stream.ReadExactlyAsync(request.Body, 0, request.Body.Length);
			return request;
		}

		private static async Task<string> ReadHead(Stream stream)
		{
			List<byte> bytes = new List<byte>();
			byte[] one = new byte[1];
			while (bytes.Count < 4 || bytes[bytes.Count - 1] != '\n' || bytes[bytes.Count - 2] != '\r' || bytes[bytes.Count - 3] != '\n' || bytes[bytes.Count - 4] != '\r')
			{
				if (await stream.ReadAsync(one, 0, 1) == 0)
				{
					return null;
				}
				bytes.Add(one[0]);
			}
			return Encoding.ASCII.GetString(bytes.ToArray(), 0, bytes.Count - 4);
		}
	}
}
