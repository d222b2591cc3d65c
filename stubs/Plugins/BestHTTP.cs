// Stands in for BestHTTP's WebSocket client (used by the chat), handing on to System.Net.WebSockets.ClientWebSocket.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
	public static class HTTPManager
	{
		static readonly ConcurrentQueue<Action> mEvents = new ConcurrentQueue<Action>();
		static GameObject mDelegator;

		public static bool IsCachingDisabled { get; set; }
		public static bool EnablePrivateBrowsing { get; set; }

		/// <summary>
		/// Raises, on the calling (main) thread, the events the connections have queued; the hidden
		/// delegator object calls it every frame.
		/// </summary>
		public static void OnUpdate()
		{
			Action raise;
			while (mEvents.TryDequeue(out raise))
			{
				raise();
			}
		}

		internal static void Enqueue(Action raise)
		{
			mEvents.Enqueue(raise);
		}

		internal static void Setup()
		{
			if (mDelegator == null)
			{
				mDelegator = new GameObject("HTTP Update Delegator");
				UnityEngine.Object.DontDestroyOnLoad(mDelegator);
				mDelegator.AddComponent<HTTPUpdateDelegator>();
			}
		}
	}

	public class HTTPUpdateDelegator : MonoBehaviour
	{
		void Update()
		{
			HTTPManager.OnUpdate();
		}
	}
}

namespace BestHTTP.WebSocket
{
	public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);
	public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);
	public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, UInt16 code, string message);
	public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);

	/// <summary>
	/// A text WebSocket whose events are raised on the main thread from HTTPManager.OnUpdate.
	/// </summary>
	public sealed class WebSocket
	{
		readonly Uri mUri;
		ClientWebSocket mClient;
		Task mSending = Task.CompletedTask;
		volatile bool mCloseRequested;

		public OnWebSocketOpenDelegate OnOpen;
		public OnWebSocketMessageDelegate OnMessage;
		public OnWebSocketClosedDelegate OnClosed;
		public OnWebSocketErrorDelegate OnError;

		public WebSocket(Uri uri)
		{
			mUri = uri;
		}

		public bool IsOpen
		{
			get { return mClient != null && mClient.State == WebSocketState.Open; }
		}

		public void Open()
		{
			HTTPManager.Setup();
			mCloseRequested = false;
			mClient = new ClientWebSocket();
			ClientWebSocket client = mClient;
			Task.Run(() => Run(client));
		}

		public void Send(string message)
		{
			ClientWebSocket client = mClient;
			byte[] bytes = Encoding.UTF8.GetBytes(message);
			lock (this)
			{
				mSending = mSending.ContinueWith(_ => client.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None)).Unwrap()
					.ContinueWith(sent => Raise(sent.Exception.GetBaseException()), TaskContinuationOptions.OnlyOnFaulted);
			}
		}

		/// <summary>
		/// Starts the closing handshake; OnClosed follows when the server answers it.
		/// </summary>
		public void Close()
		{
			if (mClient == null)
			{
				return;
			}
			mCloseRequested = true;
			if (IsOpen)
			{
				ClientWebSocket client = mClient;
				client.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "Bye!", CancellationToken.None)
					.ContinueWith(closed => client.Abort(), TaskContinuationOptions.OnlyOnFaulted);
			}
			else
			{
				mClient.Abort();
			}
		}

		async Task Run(ClientWebSocket client)
		{
			try
			{
				await client.ConnectAsync(mUri, CancellationToken.None);
				HTTPManager.Enqueue(() => OnOpen?.Invoke(this));
				byte[] buffer = new byte[8192];
				MemoryStream message = new MemoryStream();
				while (true)
				{
					WebSocketReceiveResult result = await client.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
					if (result.MessageType == WebSocketMessageType.Close)
					{
						UInt16 code = (UInt16)(client.CloseStatus ?? WebSocketCloseStatus.NormalClosure);
						string reason = client.CloseStatusDescription ?? string.Empty;
						if (client.State == WebSocketState.CloseReceived)
						{
							await client.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
						}
						HTTPManager.Enqueue(() => OnClosed?.Invoke(this, code, reason));
						return;
					}
					message.Write(buffer, 0, result.Count);
					if (result.EndOfMessage)
					{
						string text = Encoding.UTF8.GetString(message.ToArray());
						message.SetLength(0);
						// Binary messages are read and then dropped, because this stub has no
						// OnBinary event, which BestHTTP raises for them.
						if (result.MessageType == WebSocketMessageType.Text)
						{
							HTTPManager.Enqueue(() => OnMessage?.Invoke(this, text));
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (mCloseRequested)
				{
					HTTPManager.Enqueue(() => OnClosed?.Invoke(this, (UInt16)WebSocketCloseStatus.NormalClosure, string.Empty));
				}
				else
				{
					Raise(ex);
				}
			}
		}

		void Raise(Exception ex)
		{
			HTTPManager.Enqueue(() => OnError?.Invoke(this, ex));
		}
	}
}

namespace BestHTTP.WebSocket.Frames
{
	public enum WebSocketFrameTypes : byte
	{
		Continuation = 0x0,
		Text = 0x1,
		Binary = 0x2,
		ConnectionClose = 0x8,
		Ping = 0x9,
		Pong = 0xA,
	}
}
