/*
 * Runs a singleton Unity component that queues load requests, starts them from a loading queue in
 * Update, and hands finished items back through a callback queue that Update drains one item per
 * frame. When a load starts, StartLoadAsync reuses a WWW already held in memory under the same
 * private key. Otherwise it loads the local cache file if one exists, or else the web path built
 * from the base URL. Successful downloads can be written to the cache, and items flagged for
 * memory are stored after their callback runs. An unscaled timer restarts whenever the total
 * loading count grows, and IsTimeOut compares that timer with timeout_time.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Created on demand by Instance or placed in a scene; every instance marks itself to survive scene
/// loads in Awake, but only the first one becomes m_instance.
/// </summary>
public class WWWImageManager : MonoBehaviour
{
	//------------------------------------------------------------------------------
	public class WWWObject
	{
		public WWWObject(string wwwPath,
						 string privateKey,
						 CallbackLoadComplete onCallback,
						 bool isSaveFile,
						 bool isMemory,
						 bool isRequest,
						 int priority)
		{
			// www stays null until StartLoadAsync assigns it; postData, headers and isStop keep
			// their defaults unless set later.
			www					= null;

			this.wwwPath		= wwwPath;
			this.privateKey		= privateKey;
			this.onCallback		= onCallback;
			this.isSaveFile		= isSaveFile;
			this.isMemory		= isMemory;
			this.isRequest		= isRequest;
			this.priority		= priority;
			isCache				= false;
			cacheTexture		= null;
			fileStream			= null;
		}
		public WWW					www						{ get; set; }
		public string				wwwPath					{ get; set; }
		public string				privateKey				{ get; set; }
		public CallbackLoadComplete	onCallback				{ get; set; }
		public bool					isSaveFile				{ get; set; }
		public bool					isMemory				{ get; set; }
		public bool					isRequest				{ get; set; }
		public byte[]				postData				{ get; set; }
		public Hashtable			headers					{ get; set; }
		public int					priority				{ get; set; }
		public bool					isStop					{ get; set; }
		public bool					isCache					{ get; set; }
		public Texture2D			cacheTexture			{ get; set; }
		public FileStream			fileStream				{ get; set; }
		public byte[]				fileBuffer				{ get; set; }
		public byte[]				buffer					{ get; set; }

		public Texture2D Texture
		{
			get
			{
				if( isCache )
				{
					return cacheTexture;
				}
				else
				{
					return www.texture;
				}
			}
		}
	}
	//------------------------------------------------------------------------------
	public delegate void CallbackLoadComplete(WWWObject wwwObject);
	//------------------------------------------------------------------------------
	private string						m_baseWebPath;
	private WWWImageMemory				m_wwwMemory					= new WWWImageMemory();
	private WWWCache					m_wwwCache					= new WWWCache();
	private WWWImageLoading				m_wwwLoading				= new WWWImageLoading();
	private WWWRequest					m_wwwRequest				= new WWWRequest();
	/// <summary>
	/// Finished items waiting for delivery; Update dequeues at most one per frame, so five
	/// completions take five frames to reach their callbacks.
	/// </summary>
	private Queue<WWWObject>			m_qCallback					= new Queue<WWWObject>();
	/// <summary>
	/// Total loading count seen on the previous frame; UpdateWWWStartTime restarts the timeout
	/// timer when the current count is higher.
	/// </summary>
	private int							m_lastTotalLoadinCount		= 0;

	//---------------------------------------------------------
	// ultimate timeoutはこのクラスで見る
	private IgnoreTimeScaleTimer		m_ignoreTimeScaleTimer		= null;
	/// <summary>
	/// Item of the most recently started StartLoadAsync; StartLoadAsync sets it back to null when
	/// it finishes.
	/// </summary>
	private WWWObject					m_currentObject				= null;
	/// <summary>
	/// Limit that IsTimeOut compares with the timer's time.
	/// </summary>
	public	float						timeout_time				= 10;

	//------------------------------------------------------------------------------
	// インスタンス
	//------------------------------------------------------------------------------
	private static WWWImageManager m_instance = null;

	public static WWWImageManager Instance
	{
		get
		{
			if( m_instance == null )
			{
				// Prefers a component already in the scene; only when none is found does it build
				// a new GameObject, which is kept across scene loads.
				m_instance = FindObjectOfType( typeof( WWWImageManager ) ) as WWWImageManager;
				if( m_instance == null )
				{
					GameObject go = new GameObject( "_WWWImageManager" );
					DontDestroyOnLoad( go );
					m_instance = go.AddComponent<WWWImageManager>();
				}
			}
			return m_instance;
		}
	}
	//---------------------------------------------------------
	private void Awake()
	{
		if( m_instance == null )
		{
			m_instance = this;
		}
		// OnApplicationPause and IsTimeOut dereference this timer without a null check, so it must
		// be added here before either runs.
		if( m_ignoreTimeScaleTimer == null )
		{
			m_ignoreTimeScaleTimer	= this.gameObject.AddComponent<IgnoreTimeScaleTimer>();
		}
		DontDestroyOnLoad( this );
	}

	//---------------------------------------------------------
	void Update()
	{
		if( m_qCallback.Count > 0 )
		{
			WWWObject wwwObject = m_qCallback.Dequeue();
			if( ( wwwObject.isCache == false ) && 
				( string.IsNullOrEmpty( wwwObject.www.error ) == false ) )
			{
				// エラーは出力さない
			}
			// The callback runs before any disposal or memory storage below, so this is the only
			// point where a non-memory item's WWW is still usable.
			if( wwwObject.onCallback != null )
			{
				wwwObject.onCallback( wwwObject );
			}

			// The callback has already returned at this point, so a non-memory download is
			// disposed right after it, unless memory holds the same WWW. A callback that needs the
			// texture or bytes later must take them before returning.
			if( wwwObject.isMemory == false )
			{
				if( wwwObject.isCache == true ) 
				{
					// キャッシュの場合 Disposeしない
					if( wwwObject.cacheTexture != null ) 
					{
						// Only the reference is dropped; the texture is not destroyed, so whoever
						// took it in the callback owns it.
						wwwObject.cacheTexture	= null;
					}
				}
				else if( ( IsExistMemory( wwwObject.privateKey ) == false ) ||
						 ( GetWWWObject( wwwObject.privateKey ).www != wwwObject.www ) )
				{
					wwwObject.www.Dispose();
					wwwObject.www = null;
				}
			}
			else
			{
				// メモリにだけ保存
				if( ( wwwObject.www != null ) && 
					( wwwObject.www.error == null ) )
				{
					m_wwwMemory.AddWWWObject( wwwObject );
				}
			}
		}

		// A new coroutine can start every frame, so several downloads may run at once; the order
		// of the items handed out is decided by WWWImageLoading.
		WWWObject wwwLoading	= m_wwwLoading.NextWWWObject();
		if( wwwLoading != null)
		{
			m_currentObject		= wwwLoading;
			StartCoroutine( StartLoadAsync( wwwLoading ) );
		}

		// Runs after the loading queue has been updated for this frame, so it sees the latest
		// TotalLoadingCount.
		UpdateWWWStartTime();
	}
	void OnApplicationPause( bool isPause )
	{
		// Pausing or resuming is skipped when the timer is not running, so a pause between loads
		// does not start it.
		if( m_ignoreTimeScaleTimer.IsPlaying == true )
		{
			if( isPause == true )
			{
				m_ignoreTimeScaleTimer.Pause();
			}
			else
			{
				m_ignoreTimeScaleTimer.Resume();
			}
		}
	}
	//---------------------------------------------------------
	public WWWObject GetCurrentWWWObject()
	{
		return m_currentObject;
	}

	public float GetCurrentProgress()
	{
		if( m_currentObject != null ) 
		{
			// StartCoroutine runs StartLoadAsync up to its first yield before returning, so www is
			// already assigned whenever m_currentObject is set.
			return m_currentObject.www.progress;
		}
		return 0;
	}
	//---------------------------------------------------------
	// 基本URL
	//---------------------------------------------------------
	public void SetBaseWebPath( string basePath )
	{
		m_baseWebPath = basePath;
	}
	public string GetBaseWebPath()
	{
		return m_baseWebPath;
	}
	//--------------------------------------------------------------------------
	//	プライベートキー指定
	//--------------------------------------------------------------------------
	public WWW LoadMemoryObject( string privateKey )
	{
		WWW www = null;
		// Returns null when no memory entry exists for the key.
		if( m_wwwMemory.IsExistPrivateKey( privateKey ) == true)
		{
			WWWObject wwwObject	= GetWWWObject( privateKey );
			www					= wwwObject.www;
		}
		return www;
	}
	//---------------------------------------------------------
	public bool LoadWWWAsync( string wwwPath, CallbackLoadComplete onCallback )
	{
		return LoadWWWAsync( wwwPath, MakePrivateKey( wwwPath ), false, false, false, 0, onCallback );
	}

	public bool LoadWWWAsync( string wwwPath, int priority, CallbackLoadComplete onCallback )
	{
		return LoadWWWAsync( wwwPath, MakePrivateKey( wwwPath ), false, false, false, priority, onCallback );
	}

	public bool LoadWWWAsync( string wwwPath, string privateKey, CallbackLoadComplete onCallback )
	{
		return LoadWWWAsync( wwwPath, privateKey, false, false, false, 0, onCallback );
	}

	public bool LoadWWWAsync( string wwwPath, int priority, string privateKey, CallbackLoadComplete onCallback )
	{
		return LoadWWWAsync( wwwPath, privateKey, false, false, false, priority, onCallback );
	}
	//---------------------------------------------------------
	public bool LoadWWWAsync( string wwwPath, bool isRequest, CallbackLoadComplete onCallback )
	{
		return LoadWWWAsync( wwwPath, MakePrivateKey( wwwPath ), false, false, isRequest, 0, onCallback );
	}

	public bool LoadWWWAsync( string wwwPath, bool isRequest, int priority, CallbackLoadComplete onCallback )
	{
		return LoadWWWAsync( wwwPath, MakePrivateKey( wwwPath ), false, false, isRequest, priority, onCallback );
	}

	public bool LoadWWWAsync( string wwwPath, string privateKey, bool isRequest, CallbackLoadComplete onCallback )
	{
		return LoadWWWAsync( wwwPath, privateKey, false, false, isRequest, 0, onCallback );
	}

	public bool LoadWWWAsync( string wwwPath, string privateKey, bool isRequest, int priority, CallbackLoadComplete onCallback )
	{
		return LoadWWWAsync( wwwPath, privateKey, false, false, isRequest, priority, onCallback );
	}
	//---------------------------------------------------------
	public bool LoadWWWAsync( string wwwPath, bool isSaveFile, bool isMemory )
	{
		return LoadWWWAsync( wwwPath, MakePrivateKey( wwwPath ), isSaveFile, isMemory, false, 0, null );
	}
	
	public bool LoadWWWAsync( string wwwPath, bool isSaveFile, bool isMemory, int priority )
	{
		return LoadWWWAsync( wwwPath, MakePrivateKey( wwwPath ), isSaveFile, isMemory, false, priority, null );
	}
	
	public bool LoadWWWAsync( string wwwPath, string privateKey, bool isSaveFile, bool isMemory )
	{
		return LoadWWWAsync( wwwPath, privateKey, isSaveFile, isMemory, false, 0, null );
	}

	public bool LoadWWWAsync( string wwwPath, string privateKey, bool isSaveFile, bool isMemory, int priority )
	{
		return LoadWWWAsync( wwwPath, privateKey, isSaveFile, isMemory, false, priority, null );
	}
	//---------------------------------------------------------
	public bool LoadWWWAsync( string wwwPath, bool isSaveFile, bool isMemory, CallbackLoadComplete onCallback )
	{
		return LoadWWWAsync( wwwPath, MakePrivateKey( wwwPath ), isSaveFile, isMemory, false, 0, onCallback );
	}
	
	public bool LoadWWWAsync( string wwwPath, bool isSaveFile, bool isMemory, int priority, CallbackLoadComplete onCallback )
	{
		return LoadWWWAsync( wwwPath, MakePrivateKey( wwwPath ), isSaveFile, isMemory, false, priority, onCallback );
	}
	
	public bool LoadWWWAsync( string wwwPath, string privateKey, bool isSaveFile, bool isMemory, CallbackLoadComplete onCallback )
	{
		return LoadWWWAsync( wwwPath, privateKey, isSaveFile, isMemory, false, 0, onCallback );
	}
	
	public bool LoadWWWAsync( string wwwPath, string privateKey, bool isSaveFile, bool isMemory, int priority, CallbackLoadComplete onCallback )
	{
		return LoadWWWAsync( wwwPath, privateKey, isSaveFile, isMemory, false, priority, onCallback );
	}
	//---------------------------------------------------------
	public bool LoadWWWAsync( string wwwPath, string privateKey, bool isSaveFile, bool isMemory, bool isRequest, int priority, CallbackLoadComplete onCallback )
	{
		// All overloads end here. The method never downloads anything itself; it only builds the
		// record and queues it for Update.
		WWWObject wwwObject = new WWWObject( wwwPath, privateKey, onCallback, isSaveFile, isMemory, isRequest, priority );
		
		if( isRequest == true )
		{
			// The post data array reference and a copy of the headers are taken, and then the
			// shared request is cleared. Data for each request must therefore be set on WWWRequest
			// just before that request's call.
			wwwObject.postData	= m_wwwRequest.PostData;
			wwwObject.headers	= new Hashtable( m_wwwRequest.Headers );
			m_wwwRequest.ClearPostData();
			m_wwwRequest.ClearHeaders();
		}
		
		// A memory hit needs no download, so it is queued ahead of the others through the
		// first-priority path.
		if( ( isMemory == true ) && 
			( IsExistMemory( privateKey ) == true) )
		{
			m_wwwLoading.AddWWWObjectFirstPriority( wwwObject );
		}
		else
		{ 
			m_wwwLoading.AddWWWObject( wwwObject );
		}
		// Returns true on every path; queuing has no failure result.
		return true;
	}
	//---------------------------------------------------------
	public void StopWWW( string privateKey )
	{
		m_wwwLoading.StopWWW( privateKey );
	}
	//---------------------------------------------------------
	public void StopAllLoadWWW()
	{
		//---------------------------------------------------------
		// 読込中の物をキャンセル
		//---------------------------------------------------------
		StopAllCoroutines();
		// StopAllCoroutines runs first so that no in-flight load can enqueue a callback after the
		// queue below has been drained.
		m_wwwLoading.ClearWWWObject();

		//---------------------------------------------------------
		// ロード中の物もキャンセル
		//---------------------------------------------------------
		while( m_qCallback.Count > 0 )
		{
			// Callbacks of already finished items are cleared so they never fire, even if the
			// object is referenced elsewhere.
			WWWObject wwwObject = m_qCallback.Dequeue();
			wwwObject.onCallback = null;
			if( wwwObject.isCache == false && wwwObject.www.texture != null ) 
			{
				wwwObject.www.Dispose();
				wwwObject.www = null;
			}
			else if( wwwObject.isCache == true && wwwObject.fileStream != null ) 
			{
				// wwwObjectのインスタンスが残る可能性があるので参照を残さないように。
				// キャッシュの際はfileStreamで読んでいるのでこれを解放してあげないと
				// ファイルが使われていることになる。
				wwwObject.fileStream.Close();
				wwwObject.fileStream	= null;
				wwwObject.fileBuffer	= null;
				wwwObject.buffer		= null;
			}
		}
	}
	//---------------------------------------------------------
	// 指定したもの解放
	//---------------------------------------------------------
	public void DeleteWWW( string privateKey )
	{
		DeleteWWWObject( privateKey );
	}
	//---------------------------------------------------------
	public float GetProgressWithPath( string wwwPath )
	{
		return m_wwwLoading.GetProgressWithPath( wwwPath );
	}

	//--------------------------------------------------------------------------
	// ロード中かを調べる
	//--------------------------------------------------------------------------
	public bool IsWWWLoading()
	{
		return m_wwwLoading.IsLoading();
	}
	//--------------------------------------------------------------------------
	// ロード中で TimeOuitかどうか
	//--------------------------------------------------------------------------
	public bool IsTimeOut()
	{
		// All three conditions must hold: the timer has started, something is still loading, and
		// the elapsed time has passed timeout_time.
		return ( 0 < m_ignoreTimeScaleTimer.time ) && 
			   IsWWWLoading() && 
			   ( m_ignoreTimeScaleTimer.time > timeout_time );
	}
	//---------------------------------------------------------
	public static string MakePrivateKey( string wwwPath )
	{
		return Path.GetFileName( wwwPath );
	}
	//---------------------------------------------------------
	// ロード開始 co-routineを使っているので　workerじゃないかも
	protected IEnumerator StartLoadAsync( WWWObject wwwObject )
	{
		// A memory hit completes without yielding and shares the stored WWW rather than copying
		// it.
		if( m_wwwMemory.IsExistPrivateKey( wwwObject.privateKey ) == true) 
		{
			WWWObject wwwMemoryObject = GetWWWObject( wwwObject.privateKey );
			wwwObject.www = wwwMemoryObject.www;
			// 既に読込んでいる物も一旦消さない
			// プライベートキーで指定したものを消すかどうかは
			// このクラスを使っている側の判断でやってもらう
		}
		else 
		{
			//---------------------------------------------------------
			// ローカルと同じパスでなければ インターネット
			//---------------------------------------------------------
		   	string fullPath = string.Empty;
			// A cached file is still read through WWW, using the cache's WWW-style path; it also
			// counts as a download here, with isCache left false.
			if( m_wwwCache.IsExistFile( wwwObject.privateKey ) == true ) 
			{
				fullPath = m_wwwCache.MakeStringCacheWWWPath( wwwObject.privateKey );
			}
			else 
			{
				fullPath = MakeWebPath( wwwObject.wwwPath );
			}
			
			if( wwwObject.isRequest == true ) 
			{
				wwwObject.www = new WWW( fullPath, wwwObject.postData, wwwObject.headers );
			}
			else 
			{
				wwwObject.www = new WWW( fullPath );
			}
			// Suspends this coroutine until the WWW finishes, whether it succeeds or fails.
			yield return wwwObject.www;
		}

		// ファイル保存
		if( ( wwwObject.isSaveFile == true ) && 
			( wwwObject.www != null ) && 
			( wwwObject.www.error == null ) &&
			wwwObject.www.isDone &&
			wwwObject.www.bytes != null &&
			wwwObject.www.bytes.Length > 0 &&
			( IsExistCacheFile( wwwObject.privateKey ) == false ) )
		{
			m_wwwCache.SaveCache( wwwObject.privateKey, wwwObject.www.bytes, false );
		}

		// The item leaves the loading set before its callback is queued. Stopped items are removed
		// as well but never delivered.
		m_wwwLoading.DeleteWWWObject( wwwObject );
		
		// ストップしたものは無駄なのでコールバックしない
		if( wwwObject.isStop == false ) 
		{
			AddCallback( wwwObject );
		}
		m_currentObject = null;
		yield return 0;
	}
	//---
	protected IEnumerator StartLoadCacheAsync( WWWObject wwwObject )
	{
		// Reads the cache file in chunks and yields one frame per chunk, then decodes it into
		// cacheTexture.
		string fullPath				= m_wwwCache.MakeStringCachePath( wwwObject.privateKey );
		wwwObject.fileStream		= System.IO.File.OpenRead( fullPath );
		int fileSize				= (int)wwwObject.fileStream.Length;
		int readSize				= 0 ;
		int bufferSize				= 2048 ;
		bool isDirectLoad			= false;

		// The chunk size grows with the file. A 100,000-byte file uses 8192-byte chunks, and since
		// 12 × 8192 = 98,304 it takes 13 reads, so 13 frames.
		if( fileSize < 75000 ) 
		{
			bufferSize				= 4096;
		}
		else if( fileSize < 128000 ) 
		{
			bufferSize				= 8192;
		}
		else 
		{
			bufferSize				= 16384;
		}

		if( isDirectLoad == false ) 
		{
			// fileBuffer holds the whole file; each chunk is copied in at the running offset
			// fileReadSize.
			wwwObject.fileBuffer	= new byte[ (int)wwwObject.fileStream.Length ];
			wwwObject.buffer		= new byte[ bufferSize ];
			int fileReadSize		= 0;
			
			while( ( readSize = wwwObject.fileStream.Read( wwwObject.buffer, 0, wwwObject.buffer.Length ) ) > 0 )
			{
				Array.Copy( wwwObject.buffer, 0, wwwObject.fileBuffer, fileReadSize, readSize );
				fileReadSize			+= readSize;
				yield return 0;
			}
			// The stream is closed and released before decoding, so the cache file is no longer
			// held open.
			wwwObject.fileStream.Close();
			wwwObject.fileStream		= null;

			// Starts as a 1×1 texture; LoadImage replaces its size and contents with the decoded
			// image.
			wwwObject.cacheTexture		= new Texture2D( 1, 1, TextureFormat.RGBA32, false );
			yield return wwwObject.cacheTexture.LoadImage( wwwObject.fileBuffer );
			wwwObject.fileBuffer		= null;
			wwwObject.buffer			= null;
		}
		else 
		{
			wwwObject.cacheTexture		= new Texture2D( 1, 1, TextureFormat.RGBA32, false );
			wwwObject.fileBuffer		= m_wwwCache.LoadCache( fullPath );
			yield return wwwObject.cacheTexture.LoadImage( wwwObject.fileBuffer );
			wwwObject.fileBuffer		= null;
		}
		
		// Shares the completion path of StartLoadAsync: the item leaves the loading set, and it is
		// queued only if it was not stopped.
		m_wwwLoading.DeleteWWWObject( wwwObject );

		// ストップしたものは無駄なのでコールバックしない
		if( wwwObject.isStop == false ) 
		{
			AddCallback( wwwObject );
		}
		yield return 0;
	}
	//---------------------------------------------------------
	//---
	protected void DeleteWWWObject( string privateKey )
	{
		m_wwwMemory.DeleteWWWObject( privateKey );
	}
	//---
	protected WWWObject GetWWWObject( string privateKey )
	{
		WWWObject wwwObject = null;

		wwwObject = m_wwwMemory.GetWWWObjectWithPrivateKey( privateKey );

		return wwwObject;
	}
	//---
	protected void ClearWWW()
	{
		m_wwwMemory.ClearWWW();
	}
	//---------------------------------------------------------
	// ulimate time_outの時間計測を始める
	// ロード中に追加されたものがある場合は時間をリセットする
	// ulimate time outをWWWImageManager内の処理をしないとなると同じような処理かくのがだるくなってきた
	private void UpdateWWWStartTime()
	{
		// A rise in the total restarts the timer; for example, going from 2 to 3 restarts it,
		// while going from 3 to 2 with loads still running leaves it running.
		if( m_lastTotalLoadinCount < m_wwwLoading.TotalLoadingCount )
		{
			m_ignoreTimeScaleTimer.Stop();
			m_ignoreTimeScaleTimer.Play();
		}
		else if( IsWWWLoading() == false )
		{
			// ロード済みなら
			m_ignoreTimeScaleTimer.Stop();
		}
		
		// Stored every frame, so only a rise since the previous frame triggers a restart.
		m_lastTotalLoadinCount = m_wwwLoading.TotalLoadingCount;
	   
	}
	//---------------------------------------------------------
	//	メモリに同じ物がないか見る
	//---------------------------------------------------------
	bool IsExistMemory( string privateKey )
	{
		return m_wwwMemory.IsExistPrivateKey( privateKey );
	}
	//---------------------------------------------------------
	//	キャッシュに同じ物がないか見る
	//---------------------------------------------------------
	bool IsExistCacheFile( string privateKey )
	{
		return m_wwwCache.IsExistFile( privateKey );
	}
	//---------------------------------------------------------
	private void AddCallback( WWWObject wwwObject )
	{
		// コールバックもメモリ保存もない場合はキューに入れない
		if( ( wwwObject.onCallback != null ) || ( wwwObject.isMemory == true ) )
		{
			// Items with neither a callback nor the memory flag are dropped here, after any cache
			// save has already happened.
			m_qCallback.Enqueue( wwwObject );
		}
	}
	//---------------------------------------------------------
	private string MakeWebPath( string filePath )
	{
		string wwwPath = string.Empty;
		if( IsProtocolPath( filePath ) == true )
		{
			wwwPath = filePath;
		}
		else 
		{
			wwwPath	= m_baseWebPath + filePath;
		}
		return wwwPath;
	}
	//---------------------------------------------------------
	public static bool IsProtocolPath( string wwwPath )
	{
		bool isProtocol = false;
		// Uses Contains, not StartsWith, so the protocol text anywhere in the string counts.
		if( wwwPath.Contains( "http://" ) == true ) 
		{
			isProtocol = true;
		}
		else if( wwwPath.Contains( "https://" ) == true ) 
		{
			isProtocol = true;
		}
		else if( wwwPath.Contains( "file://" ) == true ) 
		{
			isProtocol = true;
		}
		return isProtocol;
	}
	
	/// <summary>
	/// Callers fill post data and headers here before calling an overload that takes isRequest set
	/// to true.
	/// </summary>
	public WWWRequest WWWRequest
	{
		get {
			return m_wwwRequest;
		}
	}
	//---------------------------------------------------------
	
	public static bool IsSuccessWWWObject( WWWObject wwwObject )
	{
		// Success means a WWW exists and its error is null or empty. Items loaded by
		// StartLoadCacheAsync have no WWW, so they report false.
		return wwwObject.www != null && string.IsNullOrEmpty( wwwObject.www.error );
	}
	
}
