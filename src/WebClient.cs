using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using GarmeLia.Client;
using SytaLin;

/// <summary>
/// Sends the queued packets of Command one at a time as a form post (Command, Seed and MSG, the packet
/// JSON under MuhanPacketEncryptor) to the server's HandlingMsg.aspx, and hands each decrypted reply to
/// EventDelegate. A failed or timed-out post is handed to UIProtocolTimeout, whose OK sends it again
/// through RetryRequest.
/// </summary>
public class PacketClient<TCommand, TEvent> where TCommand : BaseRequestHandler, new() where TEvent : BaseNotifyHandler, new()
{
	const float TimeOut = 15.0f;

	public TCommand Command = new TCommand();
	public TEvent EventDelegate = new TEvent();

	private int m_requestType;
	private string m_url;
	private WWW m_www;
	private CommandData m_current;
	private float m_timeOutTime;

	protected PacketClient(int requestType)
	{
		m_requestType = requestType;
	}

	public void SetUrl(string url)
	{
		m_url = url;
	}

	/// <summary>
	/// Called every frame by UIMainGameTimer.
	/// </summary>
	public void Update()
	{
		if(m_www == null)
		{
			if(string.IsNullOrEmpty(m_url) == false && Command.Empty() == false)
			{
				Send(Command.Dequeue());
			}
		}
		else if(m_www.isDone && string.IsNullOrEmpty(m_www.error))
		{
			string text = MuhanPacketEncryptor.Decrypt(m_www.text);
			CommandData data = m_current;
			m_www = null;
			m_current = null;
			EventDelegate.Response(data.Command, Json.Deserialize(text) as Dictionary<string, object>);
		}
		else if(m_www.isDone || Time.realtimeSinceStartup > m_timeOutTime)
		{
			m_www.Dispose();
			m_www = null;
			UIProtocolTimeout._RequestInfo = new RequestInfo(m_current);
			UIProtocolTimeout._RequestType = m_requestType;
			m_current = null;
		}
	}

	/// <summary>
	/// Puts the timed-out packet back in the queue as it was, keeping its seed.
	/// </summary>
	public void RetryRequest(RequestInfo requestInfo)
	{
		Command.Enqueue(requestInfo.Data);
	}

	private void Send(CommandData data)
	{
		WWWForm form = new WWWForm();
		form.AddField("Command", data.Command);
		form.AddField("Seed", data.Seed.ToString());
		form.AddField(BraveRix.BraveRixPacketKey.MSG, MuhanPacketEncryptor.Encrypt(data.JsonData));
		m_current = data;
		m_www = new WWW(m_url, form);
		m_timeOutTime = Time.realtimeSinceStartup + TimeOut;
	}
}

public class WebClient : PacketClient<MuhanServer_RequestHandler, MuhanServer_NotifyHandler>
{
	private static WebClient m_instance;

	public static WebClient Instance
	{
		get
		{
			if(m_instance == null)
			{
				m_instance = new WebClient();
			}
			return m_instance;
		}
	}

	public WebClient() : base(1)
	{
	}

	/// <summary>
	/// Starts over with an empty queue and no handlers; the server URL is set again by the version check.
	/// </summary>
	public static void ReassignInstance()
	{
		m_instance = new WebClient();
	}
}
