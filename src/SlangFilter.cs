/*
 * Loads word lists from text assets under Resources and checks or masks input strings against
 * them, with one list for nicknames and one for general text. The static instance property returns
 * an existing component from the scene or creates a persistent GameObject that carries one.
 * Creating the component runs Awake, which fills both lists, so callers of instance get a filled
 * filter. Every check is a plain substring search, so a listed word matches anywhere inside the
 * input, including inside a longer word.
 */
using System;
using System.Collections;

using UnityEngine;


public class SlangFilter : MonoBehaviour
{
	private static SlangFilter m_sInstance;
	
	private string m_strSlangList1;
	private string m_strSlangList2;
	
	private ArrayList m_arrSlangList;
	private ArrayList m_arrNickNameSlangList;
	
	/// <summary>
	/// AddComponent runs Awake right away, so Initialize has already loaded both lists when this
	/// getter returns a newly made instance.
	/// </summary>
	public static SlangFilter instance
	{
		get
		{
			if( m_sInstance == null )
			{
				m_sInstance	= FindObjectOfType(typeof(SlangFilter)) as SlangFilter;
				if( m_sInstance == null )
				{
					GameObject obj	= new GameObject( "SlangFilter" );
					DontDestroyOnLoad( obj );
					
					m_sInstance		= obj.AddComponent<SlangFilter>();
				}
			}
			
			return	m_sInstance;
		}
	}

	void Awake () {
		// Keeps the filter alive across scene loads.
		DontDestroyOnLoad( gameObject );
		Initialize();
	}

	/// <summary>
	/// Both lists are built anew on each call, so calling this again replaces the loaded words
	/// rather than adding to them.
	/// </summary>
	public void Initialize ()
	{
		m_strSlangList1 = "Restrict/w2_eng";
		m_strSlangList2 = "Restrict/w2_eng";
		
		// Resources.Load with "as TextAsset" gives null when the asset is missing or is not a text
		// asset.
		TextAsset textasset1 = Resources.Load(m_strSlangList1) as TextAsset;
		TextAsset textasset2 = Resources.Load(m_strSlangList2) as TextAsset;
		
		m_arrSlangList 	= new ArrayList();
		m_arrNickNameSlangList 	= new ArrayList();
		
		NickNameTextList(textasset1);
		LoadTextList(textasset2);
		
	}
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	/* read slang word data.... */
	void LoadTextList (TextAsset textAsset)
	{
		// Each line the reader returns becomes one entry, in file order, until ReadLine returns
		// null.
		ByteReader reader = new ByteReader( textAsset );
		
		string txtLine = reader.ReadLine();
		m_arrSlangList.Add(txtLine);
		
		while ( txtLine != null )
		{
			txtLine = reader.ReadLine();
			if( txtLine != null)
			{
				m_arrSlangList.Add(txtLine);
			}
		}
		
	}
	
	void NickNameTextList (TextAsset textAsset)
	{
		ByteReader reader = new ByteReader( textAsset );
		
		string txtLine = reader.ReadLine();
		m_arrNickNameSlangList.Add(txtLine);
		
		while ( txtLine != null )
		{
			txtLine = reader.ReadLine();
			if( txtLine != null)
			{
				m_arrNickNameSlangList.Add(txtLine);
			}
		}
	}
	

	/* check exist of slang word.... */
	int IsSlangWordFound (string strInputString)
	{
		int nCount = 0;
		foreach (string strSlangWord in m_arrSlangList)
		{
			if (strInputString.Contains(strSlangWord))
			{
				return nCount;
			}

			nCount++;
		}

		return -1;
	}
	
	/// <summary>
	/// Stops at the first nickname-list word found in the input.
	/// </summary>
	public bool IsNickNameSlangWordFound(string strInputString)
	{
		int nCount = 0;
		foreach (string strSlangWord in m_arrNickNameSlangList)
		{
			if (strInputString.Contains(strSlangWord))
			{

				return true;
			}
			
			nCount++;
		}
		
		return false;
	}	
	
	/* change selang word..... */		
	public string  ProcessSlangWord (string strInputString)
	{
		
		foreach (string strSlangWord in m_arrSlangList)
		{		
			int nIndex = strInputString.IndexOf(strSlangWord);		
			// Replace changes every occurrence at once, and the loop repeats until IndexOf no
			// longer finds the word.
			while (nIndex >= 0)
			{
				int nCount = strSlangWord.Length;
				string strReplacementChar = "*";
				for (int i = 1; i < nCount; i++)				
					strReplacementChar += "*";
			
				strInputString	  = strInputString.Replace(strSlangWord, strReplacementChar);
				nIndex	  		  = strInputString.IndexOf(strSlangWord);
			}
		}

		return strInputString;
	}	
	/* check exist of slang word..... */
	public bool IsExistSlangWord (string strInputString)
	{
		foreach (string strSlangWord in m_arrSlangList)
		{
			if (strInputString.Contains (strSlangWord))
				return true;
		}

		return false;
	}

	
}
