/*
 * Queues image downloads by priority and lets only one load at a time. AddWWWObject files an
 * object into the waiting list, NextWWWObject moves the head of that list into the loading list,
 * and DeleteWWWObject takes it out so the next one can start.
 */
using System.Collections.Generic;

public class WWWImageLoading
{
	private List<WWWImageManager.WWWObject> m_listWaiting = new List<WWWImageManager.WWWObject>();
	private List<WWWImageManager.WWWObject> m_listLoading = new List<WWWImageManager.WWWObject>();

	public int TotalLoadingCount
	{
		get
		{
			return m_listWaiting.Count + m_listLoading.Count;
		}
	}
	//---------------------------------------------------------
	public void AddWWWObject( WWWImageManager.WWWObject wwwObject )
	{
		// Higher priority goes first, and a new object goes after every entry of equal or higher
		// priority. With waiting priorities 5, 3, 3, adding a 4 finds index 1 (the first 3) and
		// gives 5, 4, 3, 3; adding a 3 finds nothing and is appended.
		int index = m_listWaiting.FindIndex( waiting => waiting.priority < wwwObject.priority );
		m_listWaiting.Insert( index < 0 ? m_listWaiting.Count : index, wwwObject );
	}
	//---------------------------------------------------------
	public void AddWWWObjectFirstPriority( WWWImageManager.WWWObject wwwObject )
	{
		m_listWaiting.Insert( 0, wwwObject );
	}
	//---------------------------------------------------------
	public WWWImageManager.WWWObject NextWWWObject()
	{
		// Returns null while one object is loading, so DeleteWWWObject must run before another
		// object is handed out.
		if( ( m_listLoading.Count > 0 ) || ( m_listWaiting.Count == 0 ) )
		{
			return null;
		}
		WWWImageManager.WWWObject wwwObject = m_listWaiting[ 0 ];
		m_listWaiting.RemoveAt( 0 );
		m_listLoading.Add( wwwObject );
		return wwwObject;
	}
	//---------------------------------------------------------
	public void DeleteWWWObject( WWWImageManager.WWWObject wwwObject )
	{
		m_listLoading.Remove( wwwObject );
	}
	//---------------------------------------------------------
	public void StopWWW( string privateKey )
	{
		m_listWaiting.RemoveAll( waiting => waiting.privateKey == privateKey );
		foreach( WWWImageManager.WWWObject wwwObject in m_listLoading )
		{
			if( wwwObject.privateKey == privateKey )
			{
				// A loading entry stays listed after this, since isStop only marks it.
				wwwObject.isStop = true;
			}
		}
	}
	//---------------------------------------------------------
	public void ClearWWWObject()
	{
		m_listWaiting.Clear();
		m_listLoading.Clear();
	}
	//---------------------------------------------------------
	public bool IsLoading()
	{
		return TotalLoadingCount > 0;
	}
	//---------------------------------------------------------
	public float GetProgressWithPath( string wwwPath )
	{
		WWWImageManager.WWWObject wwwObject = m_listLoading.Find( loading => loading.wwwPath == wwwPath );
		// Both a path that is not loading and a loading entry whose www is not yet set report 0.
		if( ( wwwObject == null ) || ( wwwObject.www == null ) )
		{
			return 0;
		}
		return wwwObject.www.progress;
	}
}
