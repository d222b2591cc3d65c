using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WWWRequest
{
	private WWWForm m_form = new WWWForm();
	private bool m_hasPostData = false;

	public byte[] PostData
	{
		get
		{
			return m_hasPostData ? m_form.data : null;
		}
	}

	public Hashtable Headers
	{
		get
		{
			Hashtable headers = new Hashtable();
			if( m_hasPostData == true )
			{
				foreach( KeyValuePair<string, string> header in m_form.headers )
				{
					headers[ header.Key ] = header.Value;
				}
			}
			return headers;
		}
	}
	//---------------------------------------------------------
	public void AddPostData( string key, string value )
	{
		m_form.AddField( key, value );
		m_hasPostData = true;
	}
	//---------------------------------------------------------
	public void ClearPostData()
	{
		m_form = new WWWForm();
		m_hasPostData = false;
	}
	//---------------------------------------------------------
	public void ClearHeaders()
	{
	}
}
