// Stands in for the chat server (CLoginNotify.strChattingServerURL): a WebSocket that acknowledges channel joins and passes each chat frame to the clients on its channel.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BraveRix;
using MiniJSON;

namespace Servers
{
	public static class ChatServer
	{
		private static readonly Dictionary<WebSocket, string> s_clients = new Dictionary<WebSocket, string>();
		private static readonly SemaphoreSlim s_sending = new SemaphoreSlim(1);

		public static async Task Join(Stream stream, HttpRequest request)
		{
			string accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(request.Header("Sec-WebSocket-Key") + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
			await StandIns.Write(stream, "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
			WebSocket socket = WebSocket.CreateFromStream(stream, new WebSocketCreationOptions { IsServer = true });
			lock (s_clients)
			{
				s_clients.Add(socket, null);
			}
			byte[] buffer = new byte[64 * 1024];
			try
			{
				while (true)
				{
					WebSocketReceiveResult result = await socket.ReceiveAsync(buffer, CancellationToken.None);
					int count = result.Count;
					while (result.EndOfMessage == false && count < buffer.Length)
					{
						result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer, count, buffer.Length - count), CancellationToken.None);
						count += result.Count;
					}
					if (result.MessageType == WebSocketMessageType.Close)
					{
						break;
					}
					Dictionary<string, object> message = Json.Deserialize(Encoding.UTF8.GetString(buffer, 0, count)) as Dictionary<string, object>;
					object protocol = null;
					message?.TryGetValue(GalnevexChatting.ProtocolName, out protocol);
					List<WebSocket> clients = new List<WebSocket>();
					lock (s_clients)
					{
						if (GalnevexChatting.Public_Channel_Join_REQ.Equals(protocol))
						{
							s_clients[socket] = Convert.ToString(message[GalnevexChatting.Channel]);
							message[GalnevexChatting.ProtocolName] = GalnevexChatting.Public_Channel_Join_ACK;
							message[GalnevexChatting.Result] = true;
							message[GalnevexChatting.ErrorCode] = 0;
							clients.Add(socket);
						}
						else if (GalnevexChatting.Public_Channel_Chatting_REQ.Equals(protocol))
						{
							message[GalnevexChatting.ProtocolName] = GalnevexChatting.Public_Channel_Message;
							foreach (KeyValuePair<WebSocket, string> client in s_clients)
							{
								if (client.Value == Convert.ToString(message[GalnevexChatting.Channel]))
								{
									clients.Add(client.Key);
								}
							}
						}
						else
						{
							clients.AddRange(s_clients.Keys);
						}
					}
					byte[] frame = message == null ? buffer[..count] : Encoding.UTF8.GetBytes(Json.Serialize(message));
					await s_sending.WaitAsync();
					foreach (WebSocket client in clients)
					{
						try
						{
							await client.SendAsync(frame, WebSocketMessageType.Text, true, CancellationToken.None);
						}
						catch (WebSocketException)
						{
						}
					}
					s_sending.Release();
				}
			}
			catch (WebSocketException)
			{
			}
			lock (s_clients)
			{
				s_clients.Remove(socket);
			}
		}

		public static void CloseAll()
		{
			lock (s_clients)
			{
				foreach (WebSocket client in s_clients.Keys)
				{
					client.Abort();
				}
				s_clients.Clear();
			}
		}
	}
}
