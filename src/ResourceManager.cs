/*
 * Downloads a queue of patch files one at a time through WWWImageManager, writes each into
 * Define.dataPath (unpacking .zip archives entry by entry), and records the patch version in a
 * small text file once the queue is empty. ProcessPatch fills the queue, leaving out files already
 * received, and StartPatch first copies the bundled IngameSound.ab from streaming assets once,
 * tracked by a PlayerPrefs flag, before any download starts. Each finished download reaches
 * CallbackLoadComplete, which starts a coroutine to save it. A successful save sets a flag that
 * Update reads on a later frame to drop the finished file and request the next one. The file in
 * progress stays at the head of the queue until it is saved.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MuhanDefine;
using ICSharpCode.SharpZipLib.Zip;

public class ResourceManager : MonoBehaviour
{
	/// <summary>
	/// Only pack names with this extension are unpacked; any other name is written as a single
	/// file.
	/// </summary>
	private const string ext_zip = ".zip";    

	/// <summary>
	/// Reads the stored version when the component is constructed, so ResourceVersion holds it
	/// before any patch runs.
	/// </summary>
	public ResourceManager()
	{
		LoadVersionFile();

	}

    public static bool _ResourceTimeOutCheck = true;
    public static int _ResourceTimeoutLimit = 30;
    
	// 테스트용
	private int m_yieldCount = 0;
	// 현재 진행중인 패치 버전
	private int m_iCurrentPatchVersion = 0;
	// 현재 패치진행 카운트를 알기 위해 파일의 전체 카운트를 기록
	private int m_iPatchFileCount = 0;
	// 패치 파일 CDN 경로 목록
	private Queue<string> m_qPatchFiles = null;
	// 마지막으로 파일 저장을 성공했는지 여부
	private bool m_isSaveCurrentPatchFile = false;
    // 패치가 진행 중인지 여부
    private bool m_isPatching = false;
    // 저장이 성공했는지 여부
    private bool m_isSaveSuccess = false;
	// 기록된 패치 버전
	private int m_iResourceVersion = 0;
	// 싱글톤 객체	
	private static ResourceManager m_instance = null;
	/// <summary>
	/// Raised from outside; Update acts on it only while the current scene is "Title", then clears
	/// it and moves the current download to the back of the queue.
	/// </summary>
	public static bool _isResetResDown = false;

	/// <summary>
	/// Returns an existing component in the scene if one is found, otherwise creates a new
	/// GameObject that is kept across scene loads.
	/// </summary>
	public static ResourceManager Instance
	{
		get
		{
			if (null == m_instance)
			{
				m_instance = GameObject.FindObjectOfType(typeof(ResourceManager)) as ResourceManager;
				if (null == m_instance)
				{
					GameObject obj = new GameObject("ResourceManager");
					GameObject.DontDestroyOnLoad(obj);
					m_instance = obj.AddComponent<ResourceManager>();
				}
			}
			return m_instance;
		}
	}

	public void ProcessPatch(int patchVersion, List<string> files, string[] receivedFiles = null)
	{
		m_iCurrentPatchVersion = patchVersion;
		// The total is taken before received files are removed, so they count as done: with files
		// [a,b,c] and receivedFiles [b], the queue is [a,c] and PatchProcess starts at 1 - 2/3 ≈
		// 0.33.
		m_iPatchFileCount = files.Count;

		if (receivedFiles != null)
		{
			for (int i = 0; i < files.Count; ++i)
			{
				for (int j = 0; j < receivedFiles.Length; ++j)
				{
					if (receivedFiles[j] == files[i])
					{
						// Removes from the caller's list; stepping i back re-checks the element
						// that shifts into this slot.
						files.RemoveAt(i--);
						break;
					}
				}
			}
		}

		m_qPatchFiles = new Queue<string>(files.ToArray());
		StartPatch();
	}
	/// <summary>
	/// The version file holds the number as text; a missing file means version 0.
	/// </summary>
	private void LoadVersionFile()
	{
		string path = GetVersionFilePath();
		if (File.Exists(path))
		{
			byte[] bytes = File.ReadAllBytes(path);
			m_iResourceVersion = System.Convert.ToInt32(Utility.ToString(bytes));
		}
		else
		{
			m_iResourceVersion = 0;
		}
	}
	/// <summary>
	/// Overwrites any earlier version file with the current version as text.
	/// </summary>
	private void SaveVersionFile()
	{
		string path = GetVersionFilePath();
		byte[] bytes = Utility.ToByteArray(System.Convert.ToString(m_iResourceVersion));
		FileStream stream = new FileStream(path, FileMode.Create);
		if (null != stream)
		{
			stream.Write(bytes, 0, bytes.Length);
			stream.Close();
		}
	}

	// 현재 요청 패킷을 뒤로 미룸
	public void MovedBackCurrentWWWObject()
	{
		if (m_qPatchFiles.Count > 0)
		{
			string file = m_qPatchFiles.Dequeue();
			m_qPatchFiles.Enqueue(file);
            WWWImageManager.Instance.StopAllLoadWWW();
            PatchFile();
        }

	}
    
	/// <summary>
	/// Peeks rather than dequeues, so SaveCurrentPatchFile can read the same name from the head
	/// when the download completes.
	/// </summary>
	private void PatchFile()
	{
		if (m_qPatchFiles.Count > 0)
		{
			string remoteFile = m_qPatchFiles.Peek();
                WWWImageManager.Instance.LoadWWWAsync(remoteFile, CallbackLoadComplete);
		}
		else
		{
			EndPatch();
		}
	}

	/// <summary>
	/// Drops the saved head; Update calls PatchFile right after, which requests the next file or
	/// ends the patch.
	/// </summary>
	private void NextFile()
	{
		if (m_qPatchFiles.Count == 0)
		{
			EndPatch();
		}
		else
		{
			m_qPatchFiles.Dequeue();
		}
	}

	private void StartPatch()
	{
        // 임시 조치 - 인게임 사운드 패치 보류
        bool bLoadIngameSound = true;

        // While the flag is 0, the else branch copies the bundled file first; LoadFile then sets
        // the flag to 1 and calls StartPatch again, which takes this branch.
        bLoadIngameSound = PlayerPrefs.GetInt("IngameSound.ab", 0) == 1 ? true : false;
        if (bLoadIngameSound == true)
        {
            if (m_qPatchFiles.Count == 0)
            {
                // An empty queue returns here without EndPatch, so the stored version is not
                // changed.
                m_isPatching = false;
                return;
            }
            m_isPatching = true;
            PatchFile();
        }
        else
        {
            m_isPatching = true;
            string path = Path.Combine(Application.streamingAssetsPath, "IngameSound.ab");
            StartCoroutine(LoadFile(path));
        }
	}
	/// <summary>
	/// The stored version advances to the patch version only here, after the queue is empty.
	/// </summary>
	private void EndPatch()
	{
		m_isPatching = false;
		m_iResourceVersion = m_iCurrentPatchVersion;
		SaveVersionFile();
	}

    IEnumerator LoadFile(string path)
    {
        switch (Application.platform)
        {
            // On Android the streaming assets path is read through WWW; other platforms read it
            // with File.
            case RuntimePlatform.Android:
                {
                    WWW data = new WWW(path);
                    yield return data;
                    if (data.error != null)
                    {
                    }
                    else
                    {
                        if (true == SaveCurrentStreamingFile(data.bytes))
                        {

                        }
                    }
                }
                break;
            default:
                {
                    byte[] bytes = File.ReadAllBytes(path);
                    SaveCurrentStreamingFile(bytes);
                }
                break;
        }

        // The flag is set whatever the read or save result was, so the copy is attempted once.
        int soundPatch = 1;
        PlayerPrefs.SetInt("IngameSound.ab", soundPatch);

        StartPatch();
    }

    bool SaveCurrentStreamingFile(byte[] bytes)
    {
        string strPackName = "IngameSound.ab";
		bool bSuccess = false;
		string extension = Path.GetExtension(strPackName);
		// Path.GetExtension gives ".ab" for this name, so the plain write branch runs.
		if (extension == ext_zip)
        {
			try
			{
				MemoryStream ms = new MemoryStream(bytes);
				using (ZipInputStream zip = new ZipInputStream(ms))
				{
					ZipEntry entry;
					while ((entry = zip.GetNextEntry()) != null)
					{
						string directory = Path.GetDirectoryName(entry.Name);
						string filename = Path.GetFileName(entry.Name);
						string directoryName = Path.Combine(Define.dataPath, directory);
						string filePath = Path.Combine(directoryName, filename);
						// Entries whose resolved path falls outside the data folder, such as
						// "../x", are skipped.
						if (!IsInsideDataPath(filePath))
						{
							continue;
						}
						if (directory.Length > 0)
						{
							Directory.CreateDirectory(directory);
						}
						using (FileStream streamWriter = File.Create(filePath))
						{
							int size = 1024;
							byte[] data = new byte[1024];
							// Copies the current entry in chunks of up to 1024 bytes until Read
							// returns 0.
							while (true)
							{
								size = zip.Read(data, 0, data.Length);
								if (size > 0)
								{
									streamWriter.Write(data, 0, size);
								}
								else
								{
									break;
								}
							}
						}
					}
				}
				bSuccess = true;
			}
			catch (System.Exception e)
			{
				// Failures are reported as an analytics event, and the method returns false.
				Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("FILE_0_0", strPackName + e.Message));
			}
		}
		else
		{
			string filePath = Path.Combine(Define.dataPath, Path.GetFileName(strPackName));
			try
			{
				FileStream stream = new FileStream(filePath, FileMode.Create);
				if(stream != null)
				{
					stream.Write(bytes, 0, bytes.Length);
					stream.Close();
				}
				bSuccess = true;
			}
			catch (System.Exception e)
			{
                Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("FILE_0_1", strPackName + e.Message));
                bSuccess = false;
			}
		}
		
        return bSuccess;
    }
    void WriteZIPFileBuffer()
    {
        
    }
    /// <summary>
    /// A trailing separator is added so a sibling folder cannot pass the prefix test: with base
    /// /app/data/, the path /app/data2/x fails. An empty dataPath falls back to the current folder.
    /// </summary>
    private static bool IsInsideDataPath(string filePath)
    {
        string basePath = Path.GetFullPath(string.IsNullOrEmpty(Define.dataPath) ? "." : Define.dataPath);
        if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            basePath += Path.DirectorySeparatorChar;
        }
        string fullPath = Path.GetFullPath(filePath);
        return fullPath.StartsWith(basePath, System.StringComparison.Ordinal);
    }
    /// <summary>
    /// Runs as a coroutine and yields before each chunk read to spread the work over frames. The
    /// pack name comes from the queue head, so the head must still be the file that was downloaded.
    /// </summary>
    IEnumerator SaveCurrentPatchFile(byte[] bytes)
    {
		string packName = m_qPatchFiles.Peek();
		string extension = Path.GetExtension(packName);
		if (extension == ext_zip)
		{
			MemoryStream ms = new MemoryStream(bytes);
			using (ZipInputStream zip = new ZipInputStream(ms))
			{
				ZipEntry entry;
				while ((entry = zip.GetNextEntry()) != null)
				{
					string directory = Path.GetDirectoryName(entry.Name);
					string filename = Path.GetFileName(entry.Name);
					string directoryName = Path.Combine(Define.dataPath, directory);
					string filePath = Path.Combine(directoryName, filename);
					if (!IsInsideDataPath(filePath))
					{
						continue;
					}
					if (directory.Length > 0)
					{
						// Creates the entry's folder under the data folder before its file is
						// written.
						Directory.CreateDirectory(Path.Combine(Define.dataPath, directory));
					}
					using (FileStream streamWriter = File.Create(filePath))
					{
						int size = 1024;
						byte[] data = new byte[1024];
						while (true)
						{
							yield return YieldCounter.Instance.ResourceObjectYieldInstruction(++m_yieldCount);
							size = zip.Read(data, 0, data.Length);
							if (size > 0)
							{
								streamWriter.Write(data, 0, size);
							}
							else
							{
								break;
							}
						}
					}
				}
			}

			SaveResourceFileToRegister(packName);
		}
		else
		{
			string filePath = Path.Combine(Define.dataPath, Path.GetFileName(packName));
			try
			{
				FileStream stream = new FileStream(filePath, FileMode.Create);
				if(stream != null)
				{
					stream.Write(bytes, 0, bytes.Length);
					stream.Close();
				}
				// Only a successful write registers the file; when an exception is caught and
				// logged, the flag stays unset and Update does not move on.
				SaveResourceFileToRegister(packName);
			}
			catch (System.Exception e)
			{
				Debug.LogError(packName + " " + e.Message);
			}
		}
    }
    /// <summary>
    /// Sets the flag Update checks, then adds the name to the stored DownloadResourceURL array, but
    /// only when DownloadResourceVersion is above 0. Names are added without checking for
    /// duplicates.
    /// </summary>
    private void SaveResourceFileToRegister(string filename)
    {
        m_isSaveSuccess = true;
        int downResourceVersion = PlayerPrefs.GetInt("DownloadResourceVersion", 0);
        if (downResourceVersion > 0)
        {
            if (PlayerPrefs.HasKey("DownloadResourceURL"))
            {
                // 다운로드 완료 갱신을 위한 데이터 정렬
                string[] sResourceURIArray = PlayerPrefsX.GetStringArray("DownloadResourceURL");
                List<string> sResourceURIList = new List<string>(sResourceURIArray);
                sResourceURIList.Add(filename);
                PlayerPrefsX.SetStringArray("DownloadResourceURL", sResourceURIList.ToArray());
            }
            else
            {
                List<string> sResourceURIList = new List<string>();
                sResourceURIList.Add(filename);
                PlayerPrefsX.SetStringArray("DownloadResourceURL", sResourceURIList.ToArray());
            }
        }
    }
    string GetVersionFilePath()
    {
        string versionFileName = GetVersionFileName();
        return Path.Combine(Define.dataPath, versionFileName);
    }

	// 마지막으로 파일 저장을 성공했는지 여부
	public bool isSaveCurrentPatchFile()
	{
		return m_isSaveCurrentPatchFile;
	}
	string GetVersionFileName()
	{
		return "res";
	}
	/// <summary>
	/// Advancing on the main thread keeps queue changes out of the save coroutine: NextFile first
	/// drops the saved head, then PatchFile requests the new head.
	/// </summary>
	void Update()
	{
        if(_isResetResDown == true)
        {
            // 타이틀에서 실행
            if(MuhanDefine.Define._currentScene == "Title")
            {
                _isResetResDown = false;
                MovedBackCurrentWWWObject();
            }
        }
        if(m_isSaveSuccess == true)
        {
            m_isSaveSuccess = false;
            NextFile();
            PatchFile();
        }
    }

    public void CallbackLoadComplete(WWWImageManager.WWWObject wwwObject)
    {
        // A failed download or one without bytes starts no save, so nothing further happens for
        // that file.
        if (null != wwwObject && WWWImageManager.IsSuccessWWWObject(wwwObject))
        {
            if (null != wwwObject.www)
            {
                if (null != wwwObject.www.bytes)
                {
					StartCoroutine(SaveCurrentPatchFile(wwwObject.www.bytes));
                }
            }
        }
    }

	public int GetRemainPatchFileCount()
	{
		return m_qPatchFiles.Count;
	}
	public int GetTotalPatchFileCount()
	{
		return m_iPatchFileCount;
	}
	public int ResourceVersion
	{
		get { return m_iResourceVersion; }
	}

	public bool IsPatching
	{
		get { return m_isPatching; }
	}

	public float PatchProcess
	{
		get
		{
			if (m_iPatchFileCount == 0)
			{
				return 1.0f;
			}
			// With 4 files in total and 1 left in the queue, progress is 1 - 1/4 = 0.75; a total
			// of 0 reports 1.
			return 1.0f - (float)m_qPatchFiles.Count / (float)m_iPatchFileCount;
		}
	}
}
