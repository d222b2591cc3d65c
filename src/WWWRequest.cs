/*
 * Builds a POST body and its headers for a WWW call: fields go into a WWWForm created on first
 * use, and after each field the form's headers are copied into a table that the caller can add to.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WWWRequest
{
	private WWWForm m_form = null;
	private Hashtable m_headers = new Hashtable();

	public byte[] PostData
	{
		get
		{
			return ( m_form != null ) ? m_form.data : null;
		}
	}

	public Hashtable Headers
	{
		get
		{
			return m_headers;
		}
	}
	//---------------------------------------------------------
	public void AddPostData( string key, string value )
	{
		if( m_form == null )
		{
			m_form = new WWWForm();
		}
		m_form.AddField( key, value );
		foreach( KeyValuePair<string, string> header in m_form.headers )
		{
			m_headers[ header.Key ] = header.Value;
		}
	}
	//---------------------------------------------------------
	public void ClearPostData()
	{
		// Headers already copied from the form, such as its content type, stay until ClearHeaders
		// is called.
		m_form = null;
	}
	//---------------------------------------------------------
	public void ClearHeaders()
	{
		m_headers.Clear();
	}
}
