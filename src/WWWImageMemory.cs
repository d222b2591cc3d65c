/*
 * Keeps downloaded WWW objects by their private key so that an image is reused instead of fetched
 * again; deleting or clearing disposes each entry's www before the entry is dropped.
 */
using System.Collections.Generic;

public class WWWImageMemory
{
	private Dictionary<string, WWWImageManager.WWWObject> m_dictWWWObject = new Dictionary<string, WWWImageManager.WWWObject>();

	//---------------------------------------------------------
	public void AddWWWObject( WWWImageManager.WWWObject wwwObject )
	{
		// A second object with the same key replaces the first one in the dictionary.
		m_dictWWWObject[ wwwObject.privateKey ] = wwwObject;
	}
	//---------------------------------------------------------
	public bool IsExistPrivateKey( string privateKey )
	{
		return m_dictWWWObject.ContainsKey( privateKey );
	}
	//---------------------------------------------------------
	public WWWImageManager.WWWObject GetWWWObjectWithPrivateKey( string privateKey )
	{
		WWWImageManager.WWWObject wwwObject = null;
		m_dictWWWObject.TryGetValue( privateKey, out wwwObject );
		return wwwObject;
	}
	//---------------------------------------------------------
	public void DeleteWWWObject( string privateKey )
	{
		WWWImageManager.WWWObject wwwObject = GetWWWObjectWithPrivateKey( privateKey );
		if( wwwObject != null )
		{
			// The stored object's www must be set here, or the Dispose call throws a
			// NullReferenceException.
			wwwObject.www.Dispose();
			m_dictWWWObject.Remove( privateKey );
		}
	}
	//---------------------------------------------------------
	public void ClearWWW()
	{
		foreach( WWWImageManager.WWWObject wwwObject in m_dictWWWObject.Values )
		{
			wwwObject.www.Dispose();
		}
		m_dictWWWObject.Clear();
	}
}
