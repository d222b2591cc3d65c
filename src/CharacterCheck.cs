/*
 * Loads the character table from an encrypted XML data file, then spawns every character model
 * whose asset ID matches the chosen CharacterType under m_objCharacter. Awake fills m_characters
 * and arrCharacterID through read_characters. Start then runs CharacterLoad, which walks
 * arrCharacterID. Unity runs Awake before Start, so the table is loaded before any model is
 * spawned.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using SytaLin;
using MuhanDefine;

public class CharacterCheck : MonoBehaviour
{
	/// <summary>
	/// In CharacterLoad each named member maps to the asset ID string with the same spelling. None
	/// matches no case and keeps the default.
	/// </summary>
	public enum CharacterType
	{
		None = -1,
		FH = 0,
		FK,
		FM,
		LH,
		LM,
		LT,
		MA,
		MJ,
		MK,
		MM,
		MT,
		WA,
		WJ,
		WK,
		WM,
		WT,
	};
	
	public MonoBehaviourObject m_objCharacter;
	public bool m_bAll = true;
	public int m_iCharacterID = 11;
	public CharacterType CHARACTER_TYPE = CharacterType.None;
	
	Dictionary<int, iCharacterInfo> m_characters = new Dictionary<int, iCharacterInfo>();
		
	private void Awake()
	{
		read_characters();
		
 	}
	
	// Use this for initialization
	void Start ()
	{
		CharacterLoad();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// Holds character IDs in the order their nodes appear in the file, so models are spawned in
	/// file order.
	/// </summary>
	List<int> arrCharacterID = new List<int>();
	
	void CharacterLoad()
	{
		// Used when CHARACTER_TYPE is None, because the switch has no case for it.
		string _Assetid = "MM";
		
		switch(CHARACTER_TYPE)
		{
			case CharacterType.FH: _Assetid = "FH"; break;
			case CharacterType.FK: _Assetid = "FK"; break;
			case CharacterType.FM: _Assetid = "FM"; break;
			case CharacterType.LH: _Assetid = "LH"; break;
			case CharacterType.LM: _Assetid = "LM"; break;
			case CharacterType.LT: _Assetid = "LT"; break;
			case CharacterType.MA: _Assetid = "MA"; break;
			case CharacterType.MJ: _Assetid = "MJ"; break;
			case CharacterType.MK: _Assetid = "MK"; break;
			case CharacterType.MM: _Assetid = "MM"; break;
			case CharacterType.MT: _Assetid = "MT"; break;
			case CharacterType.WA: _Assetid = "WA"; break;
			case CharacterType.WJ: _Assetid = "WJ"; break;
			case CharacterType.WK: _Assetid = "WK"; break;
			case CharacterType.WM: _Assetid = "WM"; break;
			case CharacterType.WT: _Assetid = "WT"; break;
		}
		
		Dictionary<int, iCharacterInfo> charDicInfo = this.m_characters;
		
		for(int i = 0; i < arrCharacterID.Count; i++)
		{
			int key = arrCharacterID[i];
						
			// Every matching row spawns a model, so rows that share one AssetID produce several
			// children. The key always exists because read_characters fills both collections
			// together.
			if(charDicInfo[key].AssetID == _Assetid)
			{
				// SubAssetID is zero-padded to four digits to form the sub-asset name, e.g. 7
				// becomes "0007".
				GameObject _character = MuhanDefine.Define.Instance.CreateObjectFromAssets(_Assetid,charDicInfo[key].SubAssetID.ToString("D4"));
				_character.transform.parent = m_objCharacter._transform;
				_character.transform.localPosition = new Vector3(0,0,0);
				_character.transform.localRotation = Quaternion.identity;
				// The parent's local scale becomes the child's local scale, so it is applied a
				// second time on top of the parent's own.
				_character.transform.localScale = m_objCharacter._transform.localScale;
			}
		}
	}
	
	void read_characters()
	{
		// A non-empty dictionary counts as already loaded. This stops a second pass from hitting
		// duplicate keys in Add.
		if( m_characters.Count == 0 )
		{
			byte[] temp =  System.IO.File.ReadAllBytes( (string)MuhanDefine.Define.dataPath+@"/Muhan_BT_Char.xts" );
			if (temp != null)
			{
				System.IO.MemoryStream tempStream = new System.IO.MemoryStream(BraveRix.Galnevex_Xts.Decrypt(temp));
	
				
				XmlDocument xmldocument = new XmlDocument();
				xmldocument.XmlResolver = null;
				xmldocument.Load(tempStream);
	
	
	
	
				XmlNodeList node_muhan_bt_char = xmldocument.SelectNodes("Muhan_BT_Char/Node");
	
				foreach (XmlNode node in node_muhan_bt_char)
				{
					iCharacterInfo info = new iCharacterInfo();
					info.Skill = new Dictionary<int, CSkillInfo>();
	
					// Every listed child element must exist. SelectSingleNode returns null for a
					// missing one, so reading InnerText throws, and Convert.ToInt32 throws on
					// non-numeric text.
					info.CharID = System.Convert.ToInt32( node.SelectSingleNode("ID").InnerText );
					info.Name = node.SelectSingleNode("CharName").InnerText;
					info.CodeName = node.SelectSingleNode("CodeName").InnerText;
	
					int grade;
					info.Grade = grade = System.Convert.ToInt32( node.SelectSingleNode("BaseGrade").InnerText );
					info.BaseGrade = grade;
					info.SkillOpenType = System.Convert.ToInt32( node.SelectSingleNode("SkillOpenType").InnerText );
					info.AtkType = System.Convert.ToInt32( node.SelectSingleNode("AttackType").InnerText );
					info.MotionType = System.Convert.ToInt32( node.SelectSingleNode("MotionType").InnerText );
					info.ElementalType = System.Convert.ToInt32( node.SelectSingleNode("ElementalType").InnerText );
					info.AttackPower = System.Convert.ToInt32( node.SelectSingleNode("AttackPower").InnerText );
					info.DefencePower = System.Convert.ToInt32( node.SelectSingleNode("DefencePower").InnerText );
					info.HealthPoint = System.Convert.ToInt32( node.SelectSingleNode("HealthPoint").InnerText );
					info.CriticalRate = System.Convert.ToInt32( node.SelectSingleNode("CriticalRate").InnerText );
					info.AttSpeed = System.Convert.ToInt32( node.SelectSingleNode("AttackSpeed").InnerText );
					// Integer division truncates: a stored 250 becomes 2, and any value below 100
					// becomes 0.
					info.CounterAttackRate = System.Convert.ToInt32( node.SelectSingleNode("CounterAttackRate").InnerText ) / 100;
					info.MaxAttackCount = System.Convert.ToInt32( node.SelectSingleNode("MaxAttackCnt").InnerText );
					info.IsExclude = System.Convert.ToInt32( node.SelectSingleNode("IsExclude").InnerText );
	
					info.AssetID = node.SelectSingleNode("AssetID").InnerText;
					info.SubAssetID = System.Convert.ToInt32( node.SelectSingleNode("SubAssetID").InnerText );
	
					info.DescKey = System.Convert.ToString(node.SelectSingleNode("DescKey").InnerText);
					info.SpeechKey = System.Convert.ToString(node.SelectSingleNode("SpeechKey").InnerText);
	
					info.Lev = 1;
					
					
					info.strCharID = System.Convert.ToString( node.SelectSingleNode("ID").InnerText );
					// Keeps the first four characters of the ID text, e.g. "10012" gives "1001".
					// An ID shorter than four characters makes Substring throw.
					info.strCharID = info.strCharID.Substring( 0, 4 );

					// Takes CodeName from index 10 to its end. A CodeName of exactly ten
					// characters gives an empty string, and a shorter one throws.
					info.strCharAppearanceSoundID = node.SelectSingleNode("CodeName").InnerText.Substring( 10, info.CodeName.Length-10 );					
	
					// A repeated ID makes Add throw, so that row is not added to arrCharacterID.
					m_characters.Add( info.CharID, info );
					arrCharacterID.Add(info.CharID);
				}
			}
		}		
	}	
	
}
