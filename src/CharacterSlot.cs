/*
 * Decides which character model, if any, fills one battle slot, and spawns it under the slot.
 * Awake and CharacterLoad both branch on StartGameInfo.GameType and on the slot's player, friend
 * and index settings, then call one loader. Each loader takes a character record from login data,
 * PvP team data or static stage tables, builds the model from assets and configures its Character
 * component. A loader that finds no record clears m_isCharacter, which callers read through
 * IsCharacter. Stage and round enemies get their skills from SetSkillSort, and the accessors and
 * size animations serve code that drives the slot during battle.
 */
using System.Collections.Generic;
using SytaLin;
using MuhanDefine;
using GarmeLia;
using UnityEngine;

/// <summary>
/// Spawned models are parented to _transform, which comes from the MonoBehaviourObject base class,
/// and they take that transform's local scale.
/// </summary>
public class CharacterSlot : MonoBehaviourObject
{

	/// <summary>
	/// Each loader reads the slot position differently. Party lookups match PartyIdx equal to
	/// m_Index + 1, and PvP, arena and infinity player arrays are indexed by m_Index directly. The
	/// PvP enemy side treats 0 as the guard and reads team entry m_Index - 1. Arena enemy slots 5
	/// and up, and infinity enemy slot 10, stay empty.
	/// </summary>
	public int					m_Index			= 0;
	/// <summary>
	/// Chooses between player-side and enemy-side loaders, and is passed on to
	/// Character.SetCharacterData.
	/// </summary>
	public bool					m_IsPlayer		= false;
	/// <summary>
	/// In story and special mode a friend slot loads StartGameInfo.FriendChar. In ranking arena and
	/// infinity PvE a friend slot is marked empty instead.
	/// </summary>
	public bool					m_IsFriend		= false;
	public CharacterEffect		m_CharacterEffect;

	/// <summary>
	/// Passed to Character.SetShadow by every loader that spawns a model.
	/// </summary>
	public GameObject			m_objShadow;
	/// <summary>
	/// Passed to SetBossAura only by the stage, special, building and infinity enemy loaders; the
	/// PvP, arena and stress-test loaders never pass it.
	/// </summary>
	public GameObject			m_objBossAura;

	/// <summary>
	/// Starts true and is set false when a loader finds no usable record or the mode has no
	/// character for this slot. Nothing in this class sets it back to true.
	/// </summary>
	private bool				m_isCharacter	= true;
	/// <summary>
	/// Set to true only in LoadPvPNPCCharacter, when slot 0 loads the guard record.
	/// </summary>
	private bool				m_isGuard		= false;

	/// <summary>
	/// Assigned by each loader from the spawned model. It stays null when the slot is empty or has
	/// not loaded yet.
	/// </summary>
	private Character			m_Character;
	private Animator			m_Animator;

	/// <summary>
	/// Awake loads the player side in every listed mode. It loads the enemy side only in PvP battle
	/// and in the NPC stress test, so stage, special, building, arena and infinity enemies depend
	/// on CharacterLoad. The slot's inspector fields must already be set when Awake runs.
	/// </summary>
	void Awake()
	{
		// Game types with no case here leave the slot untouched, so m_isCharacter keeps its
		// initial true.
		switch( MuhanDefine.StartGameInfo.GameType )
		{
			case SytaLin.EGAME_TYPE.eGameType_StoryMode :
			{
				if( m_IsPlayer == true )
				{
					if( m_IsFriend == true )
					{
						//! PvE 에서는 친구영웅도 사용 한다.
						LoadFriendCharacter();
					}else{
						LoadPlayerCharacter();	
					}
				}
			}
			break;
			case EGAME_TYPE.eGameType_SpecialMode :
			{
				if( m_IsPlayer == true )
				{
					if( m_IsFriend == true )
					{
						//! PvE 에서는 친구영웅도 사용 한다.
						LoadFriendCharacter();
					}else{
						LoadPlayerCharacter();	
					}
				}
			}
			break;
			case SytaLin.EGAME_TYPE.eGameType_PvPBattle :
			{
				if( m_IsPlayer == true )
				{
					LoadPvPPlayerCharacter();
				}else{
					LoadPvPNPCCharacter();
				}
			}
			break;
			// The stress-test modes give the player only slot 0; every other player slot is
			// flagged empty.
			case SytaLin.EGAME_TYPE.eGameType_BreakDownStressForNPC :
			{
				if( m_IsPlayer == true )
				{
					if( m_Index == 0 )
					{
						LoadPlayerCharacter();
					}else
						m_isCharacter = false;
				}else{
					// The stress-test enemy always comes from the first team entry, whatever this
					// slot's index is.
					LoadBreakDownStressNPCCharacter();	
				}
			}
			break;
			case SytaLin.EGAME_TYPE.eGameType_BreakDownStressForObject :
			{
				if( m_IsPlayer == true )
				{
					if( m_Index == 0 )
					{
						LoadPlayerCharacter();
					}else
						m_isCharacter = false;
				}
			}
			break;
			case SytaLin.EGAME_TYPE.eGameType_PenetrateBuilding :
			{
				if( m_IsPlayer == true )
				{
					LoadPlayerCharacter();
				}
			}
			break;
			// Ranking arena and infinity PvE have no friend hero, so a friend slot is flagged
			// empty instead of loaded.
			case EGAME_TYPE.eGameType_RankingArena :
			{
				if( m_IsPlayer == true )
				{
					if( m_IsFriend == false )
					{
						LoadNewPvPBattlePlayerCharacter();
					}else
						m_isCharacter = false;
				}
			}
			break;
			case EGAME_TYPE.eGameType_InfinityPvEBattle :
			{
				if( m_IsPlayer == true )
				{
					if( m_IsFriend == false )
					{
						LoadInfinityPlayerCharacter();
					}else
						m_isCharacter = false;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Public loader with the same player-side dispatch as Awake, plus enemy loaders for story,
	/// special, penetrate building, ranking arena and infinity PvE. The stage-based enemy loaders
	/// read InGameRule.BattleRoundCount, so the current round must be set before this is called.
	/// </summary>
	public void CharacterLoad()
	{
		switch( MuhanDefine.StartGameInfo.GameType )
		{
			case SytaLin.EGAME_TYPE.eGameType_StoryMode :
			{
				if( m_IsPlayer == true )
				{
					if( m_IsFriend == true )
					{
						//! PvE 에서는 친구영웅도 사용 한다.
						LoadFriendCharacter();
					}else{
						LoadPlayerCharacter();	
					}
				}else{
					// Story mode enemies come from the regular stage table for the selected act
					// and stage.
					LoadNPCCharacter();
				}
			}
			break;
			case EGAME_TYPE.eGameType_SpecialMode :
			{
				if( m_IsPlayer == true )
				{
					if( m_IsFriend == true )
					{
						//! PvE 에서는 친구영웅도 사용 한다.
						LoadFriendCharacter();
					}else{
						LoadPlayerCharacter();	
					}
				}else{
					// Special mode enemies use the special stage table; the lookup is otherwise
					// the same as LoadNPCCharacter.
					LoadSpecialNPCCharacter();
				}
			}
			break;
			case SytaLin.EGAME_TYPE.eGameType_PvPBattle :
			{
				if( m_IsPlayer == true )
				{
					LoadPvPPlayerCharacter();
				}else{
					LoadPvPNPCCharacter();
				}
			}
			break;
			case SytaLin.EGAME_TYPE.eGameType_BreakDownStressForNPC :
			{
				if( m_IsPlayer == true )
				{
					if( m_Index == 0 )
					{
						LoadPlayerCharacter();
					}else
						m_isCharacter = false;
				}
				// The enemy was loaded in Awake; loading it again here left a second fighter in the slot.
			}
			break;
			case SytaLin.EGAME_TYPE.eGameType_BreakDownStressForObject :
			{
				if( m_IsPlayer == true )
				{
					if( m_Index == 0 )
					{
						LoadPlayerCharacter();
					}else
						m_isCharacter = false;
				}
			}
			break;
			case SytaLin.EGAME_TYPE.eGameType_PenetrateBuilding :
			{
				if( m_IsPlayer == true )
				{
					LoadPlayerCharacter();
				}else{
					// Penetrate building enemies come from the death match table for the selected
					// building floor.
					LoadBuildingNPCCharacter();
				}	
			}
			break;
			case EGAME_TYPE.eGameType_RankingArena :
			{
				if( m_IsPlayer == true )
				{
					if( m_IsFriend == false )
					{
						LoadNewPvPBattlePlayerCharacter();
					}else
						m_isCharacter = false;
				}else
					LoadNewPvPBattleNPCCharacter();
			}
			break;
			case EGAME_TYPE.eGameType_InfinityPvEBattle :
			{
				if( m_IsPlayer == true )
				{
					if( m_IsFriend == false )
					{
						LoadInfinityPlayerCharacter();
					}else
						m_isCharacter = false;
				}else
					LoadInfinitypveNPC();
			}
			break;
		}
	}

	/// <summary>
	/// Scans every joined character. The loop does not break, so when several share the wanted
	/// PartyIdx, the last one wins. For example, slot 0 takes the entry with PartyIdx 1.
	/// </summary>
	void LoadPlayerCharacter()
	{
		MuhanDefine.iCharacterInfo loadChar = new MuhanDefine.iCharacterInfo();
		loadChar.CharID = 0;
		foreach( MuhanDefine.iCharacterInfo charInfo in MuhanDefine.iLogin.Inst.ArrJoinChars )
		{
			if( charInfo.CharID > 0 && charInfo.PartyIdx == m_Index + 1 )
			{
				iCharacterInfo basicChar;
				StaticData.Instance.CreateCharacter( charInfo.CharID, out basicChar);
				loadChar = charInfo;
			}
		}

		// Only slots other than 0 are flagged empty when nothing matched. Slot 0 goes on and
		// spawns from the default record, whose CharID is 0.
		if( loadChar.CharID == 0 && m_Index != 0)
		{
			m_isCharacter = false;
			return;
		}

		// SubAssetID is zero-padded to four digits, so 7 becomes "0007", which is the sub-asset
		// name form CreateObjectFromAssets receives here.
		GameObject gameObject			= MuhanDefine.Define.Instance.CreateObjectFromAssets( loadChar.AssetID, loadChar.SubAssetID.ToString("D4") );
		m_Animator 						= gameObject.GetComponent< Animator >();
		m_Character 					= gameObject.GetComponent< Character >();
		m_Character.SetCharacterData( loadChar, m_IsPlayer, m_Index );
		m_Character.SetShadow( m_objShadow );
		m_Character.SetObjectHandPosition();

		// The model is parented to the slot, pushed 20 units toward local negative z and
		// unrotated. Its local scale is set to the slot's own local scale, so in world space the
		// slot's scale is applied twice.
		gameObject.transform.parent 		= _transform;
		gameObject.transform.localPosition 	= new Vector3( 0, 0 , -20.0f );
		gameObject.transform.localRotation 	= Quaternion.identity;
		gameObject.transform.localScale 	= _transform.localScale;
	}

	/// <summary>
	/// CreateCharacter is called with the friend's id before the id check, so it also runs when the
	/// friend id is 0 or negative.
	/// </summary>
	void LoadFriendCharacter()
	{
		MuhanDefine.iCharacterInfo loadChar = MuhanDefine.StartGameInfo.FriendChar;
		iCharacterInfo basicChar;
		StaticData.Instance.CreateCharacter( loadChar.CharID, out basicChar );
		//! 넘겨온 캐릭터 상세 정보는 SP키 값에 따른 상세 정보가 다를 수 있기 때문에 Create를 수행해 줍니다.
		loadChar = MuhanDefine.StartGameInfo.FriendChar;

		// Any id of 0 or below means there is no friend hero, and the slot is flagged empty.
		if( loadChar.CharID <= 0 )
		{
			m_isCharacter = false;
			return;
		}

		GameObject gameObject			= MuhanDefine.Define.Instance.CreateObjectFromAssets( loadChar.AssetID, loadChar.SubAssetID.ToString("D4") );
		m_Animator 						= gameObject.GetComponent< Animator >();
		m_Character 					= gameObject.GetComponent< Character >();
		m_Character.SetCharacterData( loadChar, m_IsPlayer, m_Index );
		m_Character.SetShadow( m_objShadow );
		m_Character.SetObjectHandPosition();

		gameObject.transform.parent 		= _transform;
		gameObject.transform.localPosition 	= new Vector3( 0, 0 , -20.0f );
		gameObject.transform.localRotation 	= Quaternion.identity;
		gameObject.transform.localScale 	= _transform.localScale;
	}

	/// <summary>
	/// Picks the enemy for the current battle round from the special stage data. The round index is
	/// BattleRoundCount, so the NormalNPC, level, grade and directing arrays must be longer than
	/// the round count.
	/// </summary>
	void LoadSpecialNPCCharacter()
	{
		iStageData iStageData = new iStageData();
		StaticData.Instance.get_specialStageInfo( GameMain.m_selectAct, GameMain.m_selectstage, ref iStageData);

		int				selectIdx	= InGameSystem.Instance.InGameRule.BattleRoundCount;
		int				realIdx		= selectIdx;
		GameObject		gameObject;

		// An empty entry (id 0) at the current round makes the loop move forward to the first
		// positive id. For example, NormalNPC {101, 0, 0, 205} at round 1 gives realIdx 3. If no
		// later entry is positive, realIdx stays at the round index.
		if( 0 == iStageData.NormalNPC[ selectIdx ] )
		{
			for (int stageCnt = selectIdx; stageCnt < iStageData.NormalNPC.Length; stageCnt++)
			{
				if( iStageData.NormalNPC[ stageCnt ] > 0 )
				{
					realIdx = stageCnt;
					break;
				}
			}
		}

		iCharacterInfo iCharInfo_t;
		// When the id does not produce a character, the first dummy player record stands in.
		if(false == StaticData.Instance.CreateCharacter( iStageData.NormalNPC[ realIdx ], out iCharInfo_t ))
			iCharInfo_t = InGameSystem.Instance.DummyPlayerInfo[0];

		StaticData.iMuhan_BT_Char iRefChar_t;
		StaticData.Instance.GetMuhan_BT_Char( iStageData.NormalNPC[ realIdx ], out iRefChar_t);

		// The model is built from the record's asset ids before the stage overrides, so level,
		// grade and directing type do not change which asset loads.
		gameObject = MuhanDefine.Define.Instance.CreateObjectFromAssets( iCharInfo_t.AssetID, iCharInfo_t.SubAssetID.ToString( "D4" ) );
		iCharInfo_t.Lev				= iStageData.NormalNPCLevel[ realIdx ];
		iCharInfo_t.DirectingType	= (DirectingType)iStageData.DirectingType[ realIdx ];
		// Grade is overwritten before SetSkillSort runs, so the number of skills follows the
		// stage's grade for this NPC, not the character table's grade.
		iCharInfo_t.Grade			= iStageData.NormalNPCGrade[ realIdx ];
		Dictionary< int, SytaLin.CSkillInfo > arrSkillInfo = SetSkillSort(iRefChar_t, iCharInfo_t);
		iCharInfo_t.Skill			= arrSkillInfo;

		m_Animator 					= gameObject.GetComponent< Animator >();
		m_Character 				= gameObject.GetComponent< Character >();
		m_Character.SetCharacterData( iCharInfo_t, m_IsPlayer, m_Index );
		m_Character.SetShadow( m_objShadow );
		m_Character.SetBossAura( m_objBossAura );
		m_Character.SetObjectHandPosition();

		gameObject.transform.parent 		= _transform;
		gameObject.transform.localPosition 	= new Vector3( 0, 0 , -20.0f );
		gameObject.transform.localRotation 	= Quaternion.identity;
		gameObject.transform.localScale 	= _transform.localScale;
	}

	/// <summary>
	/// Public version of the round enemy lookup for the regular stage table. It uses the same
	/// forward scan past empty entries, the same dummy fallback and the same grade-before-skills
	/// order as LoadSpecialNPCCharacter.
	/// </summary>
	public void LoadNPCCharacter()
	{
		iStageData iStageData;
		iStageData.StandardClearTime = 0;
		iStageData = StaticData.Instance.get_stageinfo( GameMain.m_selectAct, GameMain.m_selectstage );

		int				selectIdx	= InGameSystem.Instance.InGameRule.BattleRoundCount;
		int				realIdx		= selectIdx;
		GameObject		gameObject;

		if( 0 == iStageData.NormalNPC[ selectIdx ] )
		{
			for (int stageCnt = selectIdx; stageCnt < iStageData.NormalNPC.Length; stageCnt++)
			{
				if( iStageData.NormalNPC[ stageCnt ] > 0 )
				{
					realIdx = stageCnt;
					break;
				}
			}
		}

		iCharacterInfo iCharInfo_t;
		if(false == StaticData.Instance.CreateCharacter( iStageData.NormalNPC[ realIdx ], out iCharInfo_t ))
			iCharInfo_t = InGameSystem.Instance.DummyPlayerInfo[0];

		StaticData.iMuhan_BT_Char iRefChar_t;
		StaticData.Instance.GetMuhan_BT_Char( iStageData.NormalNPC[ realIdx ], out iRefChar_t);

		gameObject = MuhanDefine.Define.Instance.CreateObjectFromAssets( iCharInfo_t.AssetID, iCharInfo_t.SubAssetID.ToString( "D4" ) );
		iCharInfo_t.Lev				= iStageData.NormalNPCLevel[ realIdx ];
		iCharInfo_t.DirectingType	= (DirectingType)iStageData.DirectingType[ realIdx ];
		iCharInfo_t.Grade			= iStageData.NormalNPCGrade[ realIdx ];
		Dictionary< int, SytaLin.CSkillInfo > arrSkillInfo = SetSkillSort(iRefChar_t, iCharInfo_t);
		iCharInfo_t.Skill			= arrSkillInfo;

		m_Animator 					= gameObject.GetComponent< Animator >();
		m_Character 				= gameObject.GetComponent< Character >();
		m_Character.SetCharacterData( iCharInfo_t, m_IsPlayer, m_Index );
		m_Character.SetShadow( m_objShadow );
		m_Character.SetBossAura( m_objBossAura );
		m_Character.SetObjectHandPosition();

		gameObject.transform.parent 		= _transform;
		gameObject.transform.localPosition 	= new Vector3( 0, 0 , -20.0f );
		gameObject.transform.localRotation 	= Quaternion.identity;
		gameObject.transform.localScale 	= _transform.localScale;
	}

	/// <summary>
	/// Takes ArrPvPChars[m_Index] if its id is positive. Slots beyond the array's length find
	/// nothing and are flagged empty.
	/// </summary>
	public void LoadPvPPlayerCharacter()
	{
		MuhanDefine.iCharacterInfo loadChar = new MuhanDefine.iCharacterInfo();
		loadChar.CharID = 0;
		for( int i = 0; i < MuhanDefine.iLogin.Inst.ArrPvPChars.Length; i++ )
		{
			if( m_Index == i && MuhanDefine.iLogin.Inst.ArrPvPChars[ i ].CharID > 0 )
			{
				iCharacterInfo basicChar;
				StaticData.Instance.CreateCharacter( MuhanDefine.iLogin.Inst.ArrPvPChars[ i ].CharID, out basicChar );
				loadChar = MuhanDefine.iLogin.Inst.ArrPvPChars[ i ];
			}
		}
			
		if( loadChar.CharID <= 0 )
		{
			m_isCharacter = false;
			return;
		}
		
		GameObject gameObject			= MuhanDefine.Define.Instance.CreateObjectFromAssets( loadChar.AssetID, loadChar.SubAssetID.ToString("D4") );
		m_Animator 						= gameObject.GetComponent< Animator >();
		m_Character 					= gameObject.GetComponent< Character >();
		m_Character.SetCharacterData( loadChar, m_IsPlayer, m_Index );
		m_Character.SetShadow( m_objShadow );
		m_Character.SetObjectHandPosition();

		gameObject.transform.parent 		= _transform;
		gameObject.transform.localPosition 	= new Vector3( 0, 0 , -20.0f );
		gameObject.transform.localRotation 	= Quaternion.identity;
		gameObject.transform.localScale 	= _transform.localScale;
	}

	/// <summary>
	/// Slot 0 is the guard, taken from guardInfo, which also sets m_isGuard. Other slots are
	/// shifted down by one, so slot 1 reads team entry 0, slot 2 reads entry 1, and so on.
	/// </summary>
	public void LoadPvPNPCCharacter()
	{
		MuhanDefine.iCharacterInfo loadChar = new MuhanDefine.iCharacterInfo();
		loadChar.CharID = 0;
		if( 0 == IndexSlot )
		{
			//! 가드 이다 가드는 따로 선정하자
			if( MuhanDefine.iPvPBattleTeamInfo.guardInfo.CharID <= 0 )
			{
				m_isCharacter = false;
				return;
			}
			loadChar = MuhanDefine.iPvPBattleTeamInfo.guardInfo;
			//! 넘겨온 캐릭터 상세 정보는 SP키 값에 따른 상세 정보가 다를 수 있기 때문에 Create를 수행해 줍니다.
			iCharacterInfo basicChar;
			StaticData.Instance.CreateCharacter( loadChar.CharID, out basicChar );
			//! 넘겨온 캐릭터 상세 정보는 SP키 값에 따른 상세 정보가 다를 수 있기 때문에 Create를 수행해 줍니다.
			loadChar = MuhanDefine.iPvPBattleTeamInfo.guardInfo;
			m_isGuard = true;
		}else{
			MuhanDefine.iCharacterInfo[] loadTempChar = MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo;
			for( int i = 0; i < loadTempChar.Length; i++ )
			{
				if( m_Index - 1 == i && loadTempChar[ i ].CharID > 0 )
				{
					iCharacterInfo basicChar;
					StaticData.Instance.CreateCharacter( loadTempChar[ i ].CharID, out basicChar );
					loadChar = loadTempChar[ i ];
				}
			}
		}
			
		if( loadChar.CharID <= 0 )
		{
			m_isCharacter = false;
			return;
		}

		GameObject gameObject			= MuhanDefine.Define.Instance.CreateObjectFromAssets( loadChar.AssetID, loadChar.SubAssetID.ToString("D4") );
		m_Animator 						= gameObject.GetComponent< Animator >();
		m_Character 					= gameObject.GetComponent< Character >();
		m_Character.SetCharacterData( loadChar, m_IsPlayer, m_Index );
		m_Character.SetShadow( m_objShadow );
		m_Character.SetObjectHandPosition();

		gameObject.transform.parent 		= _transform;
		gameObject.transform.localPosition 	= new Vector3( 0, 0 , -20.0f );
		gameObject.transform.localRotation 	= Quaternion.identity;
		gameObject.transform.localScale 	= _transform.localScale;
	}

	/// <summary>
	/// Reads team entry 0 without checking the array's length, so the team array must have at least
	/// one element.
	/// </summary>
	public void LoadBreakDownStressNPCCharacter()
	{
		MuhanDefine.iCharacterInfo loadChar = new MuhanDefine.iCharacterInfo();
		loadChar.CharID = 0;
		MuhanDefine.iCharacterInfo[] loadTempChar = MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo;
		iCharacterInfo basicChar;
		StaticData.Instance.CreateCharacter( loadTempChar[ 0 ].CharID, out basicChar );
		loadChar = loadTempChar[ 0 ];

		if( loadChar.CharID <= 0 )
		{
			m_isCharacter = false;
			return;
		}
		
		GameObject gameObject			= MuhanDefine.Define.Instance.CreateObjectFromAssets( loadChar.AssetID, loadChar.SubAssetID.ToString("D4") );
		m_Animator 						= gameObject.GetComponent< Animator >();
		m_Character 					= gameObject.GetComponent< Character >();
		m_Character.SetCharacterData( loadChar, m_IsPlayer, m_Index );
		m_Character.SetShadow( m_objShadow );
		m_Character.SetObjectHandPosition();

		gameObject.transform.parent 		= _transform;
		gameObject.transform.localPosition 	= new Vector3( 0, 0 , -20.0f );
		gameObject.transform.localRotation 	= Quaternion.identity;
		gameObject.transform.localScale 	= _transform.localScale;
	}

	/// <summary>
	/// Uses the same party lookup as LoadPlayerCharacter, including spawning slot 0 from the
	/// default record when no PartyIdx matches.
	/// </summary>
	void LoadBuildingPlayerCharacter()
	{
		MuhanDefine.iCharacterInfo loadChar = new MuhanDefine.iCharacterInfo();
		loadChar.CharID = 0;

		foreach( MuhanDefine.iCharacterInfo charInfo	in MuhanDefine.iLogin.Inst.ArrJoinChars )
		{
			if( charInfo.CharID > 0 && charInfo.PartyIdx == m_Index + 1 )
			{
				iCharacterInfo basicChar;
				StaticData.Instance.CreateCharacter( charInfo.CharID, out basicChar );
				loadChar = charInfo;
			}
		}

		if( loadChar.CharID == 0 && m_Index != 0)
		{
			m_isCharacter = false;
			return;
		}

		GameObject gameObject			= MuhanDefine.Define.Instance.CreateObjectFromAssets( loadChar.AssetID, loadChar.SubAssetID.ToString("D4") );
		m_Animator 						= gameObject.GetComponent< Animator >();
		m_Character 					= gameObject.GetComponent< Character >();
		m_Character.SetCharacterData( loadChar, m_IsPlayer, m_Index );
		m_Character.SetShadow( m_objShadow );
		m_Character.SetObjectHandPosition();

		gameObject.transform.parent 		= _transform;
		gameObject.transform.localPosition 	= new Vector3( 0, 0 , -20.0f );
		gameObject.transform.localRotation 	= Quaternion.identity;
		gameObject.transform.localScale 	= _transform.localScale;
	}

	/// <summary>
	/// The death match table is indexed by the selected building floor. Its round selection works
	/// like the stage loaders: the first positive NormalNPC at or after BattleRoundCount is used.
	/// </summary>
	void LoadBuildingNPCCharacter()
	{
		MuhanDefine.iDeathMatch iDeathMatch = StaticData.Instance.GetDeathMatch[ MuhanDefine.StartGameInfo.SelectedMuhanBuildingFloor ];
		int			selectIdx	= InGameSystem.Instance.InGameRule.BattleRoundCount;
		int			realIdx		= selectIdx;
		GameObject	gameObject;

		if( 0 == iDeathMatch.NormalNPC[ selectIdx ] )
		{
			for (int stageCnt = selectIdx; stageCnt < iDeathMatch.NormalNPC.Length; stageCnt++)
			{
				if( iDeathMatch.NormalNPC[ stageCnt ] > 0 )
				{
					realIdx = stageCnt;
					break;
				}
			}
		}

		iCharacterInfo iCharInfo_t;
		if(false == StaticData.Instance.CreateCharacter( iDeathMatch.NormalNPC[ realIdx ], out iCharInfo_t ))
			iCharInfo_t = InGameSystem.Instance.DummyPlayerInfo[0];

		StaticData.iMuhan_BT_Char iRefChar_t;
		StaticData.Instance.GetMuhan_BT_Char( iDeathMatch.NormalNPC[ realIdx ], out iRefChar_t);

		gameObject = MuhanDefine.Define.Instance.CreateObjectFromAssets( iCharInfo_t.AssetID, iCharInfo_t.SubAssetID.ToString( "D4" ) );
		iCharInfo_t.Lev 			= iDeathMatch.NormalNPCLevel[ realIdx ];
		iCharInfo_t.DirectingType	= (DirectingType)iDeathMatch.DirectingType[ realIdx ];
		iCharInfo_t.Grade			= iDeathMatch.NormalNPCGrade[ realIdx ];
		Dictionary< int, SytaLin.CSkillInfo > arrSkillInfo = SetSkillSort(iRefChar_t, iCharInfo_t);
		iCharInfo_t.Skill			= arrSkillInfo;

		m_Animator 					= gameObject.GetComponent< Animator >();
		m_Character 				= gameObject.GetComponent< Character >();
		m_Character.SetCharacterData( iCharInfo_t, m_IsPlayer, m_Index );
		m_Character.SetShadow( m_objShadow );
		m_Character.SetBossAura( m_objBossAura );
		m_Character.SetObjectHandPosition();

		gameObject.transform.parent 		= _transform;
		gameObject.transform.localPosition 	= new Vector3( 0, 0 , -20.0f );
		gameObject.transform.localRotation 	= Quaternion.identity;
		gameObject.transform.localScale 	= _transform.localScale;
	}

	/// <summary>
	/// Player side of ranking arena: takes ArrArenaOffenseChars[m_Index] when its id is positive.
	/// </summary>
	void LoadNewPvPBattlePlayerCharacter()
	{
		MuhanDefine.iCharacterInfo loadChar = new MuhanDefine.iCharacterInfo();
		loadChar.CharID = 0;
		for( int i = 0; i < MuhanDefine.iLogin.Inst.ArrArenaOffenseChars.Length; i++ )
		{
			if( m_Index == i && MuhanDefine.iLogin.Inst.ArrArenaOffenseChars[ i ].CharID > 0 )
			{
				iCharacterInfo basicChar;
				StaticData.Instance.CreateCharacter( MuhanDefine.iLogin.Inst.ArrArenaOffenseChars[ i ].CharID, out basicChar );
				loadChar = MuhanDefine.iLogin.Inst.ArrArenaOffenseChars[ i ];
			}
		}
		
		if( loadChar.CharID <= 0 )
		{
			m_isCharacter = false;
			return;
		}

		GameObject gameObject			= MuhanDefine.Define.Instance.CreateObjectFromAssets( loadChar.AssetID, loadChar.SubAssetID.ToString("D4") );
		m_Animator 						= gameObject.GetComponent< Animator >();
		m_Character 					= gameObject.GetComponent< Character >();
		m_Character.SetCharacterData( loadChar, m_IsPlayer, m_Index );
		m_Character.SetShadow( m_objShadow );
		m_Character.SetObjectHandPosition();

		gameObject.transform.parent 		= _transform;
		gameObject.transform.localPosition 	= new Vector3( 0, 0 , -20.0f );
		gameObject.transform.localRotation 	= Quaternion.identity;
		gameObject.transform.localScale 	= _transform.localScale;
	}

	/// <summary>
	/// Unlike LoadPvPNPCCharacter, this has no guard and no index shift. Slot n reads team entry n,
	/// and slots 5 and up are rejected before any lookup.
	/// </summary>
	void LoadNewPvPBattleNPCCharacter()
	{
		MuhanDefine.iCharacterInfo loadChar = new MuhanDefine.iCharacterInfo();
		loadChar.CharID = 0;
		if( 5 <= IndexSlot )
		{
			m_isCharacter = false;
			return;
		}
		MuhanDefine.iCharacterInfo[] loadTempChar = MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo;
		for( int i = 0; i < loadTempChar.Length; i++ )
		{
			if( m_Index == i && loadTempChar[ i ].CharID > 0 )
			{
				iCharacterInfo basicChar;
				StaticData.Instance.CreateCharacter( loadTempChar[ i ].CharID, out basicChar );
				loadChar = loadTempChar[ i ];
			}
		}
			
		if( loadChar.CharID <= 0 )
		{
			m_isCharacter = false;
			return;
		}

		GameObject gameObject			= MuhanDefine.Define.Instance.CreateObjectFromAssets( loadChar.AssetID, loadChar.SubAssetID.ToString("D4") );
		m_Animator 						= gameObject.GetComponent< Animator >();
		m_Character 					= gameObject.GetComponent< Character >();
		m_Character.SetCharacterData( loadChar, m_IsPlayer, m_Index );
		m_Character.SetShadow( m_objShadow );
		m_Character.SetObjectHandPosition();

		gameObject.transform.parent 		= _transform;
		gameObject.transform.localPosition 	= new Vector3( 0, 0 , -20.0f );
		gameObject.transform.localRotation 	= Quaternion.identity;
		gameObject.transform.localScale 	= _transform.localScale;
	}

	/// <summary>
	/// Public hook to replace the infinity enemy, typically after GetInfinityRound has moved on.
	/// The loader destroys the previous model first.
	/// </summary>
	public void SetInfinityPvENPCReLoad()
	{
		LoadInfinitypveNPC();
	}

	/// <summary>
	/// Takes ArrInfinityPvEChars[m_Index] when its id is positive; otherwise the slot is flagged
	/// empty.
	/// </summary>
	void LoadInfinityPlayerCharacter()
	{
		MuhanDefine.iCharacterInfo loadChar = new MuhanDefine.iCharacterInfo();
		loadChar.CharID = 0;
		for( int i = 0; i < MuhanDefine.iLogin.Inst.ArrInfinityPvEChars.Length; i++ )
		{
			if( m_Index == i && MuhanDefine.iLogin.Inst.ArrInfinityPvEChars[ i ].CharID > 0 )
			{
				iCharacterInfo basicChar;
				StaticData.Instance.CreateCharacter( MuhanDefine.iLogin.Inst.ArrInfinityPvEChars[ i ].CharID, out basicChar );
				loadChar = MuhanDefine.iLogin.Inst.ArrInfinityPvEChars[ i ];
			}
		}
		
		if( loadChar.CharID <= 0 )
		{
			m_isCharacter = false;
			return;
		}

		GameObject gameObject			= MuhanDefine.Define.Instance.CreateObjectFromAssets( loadChar.AssetID, loadChar.SubAssetID.ToString("D4") );
		m_Animator 						= gameObject.GetComponent< Animator >();
		m_Character 					= gameObject.GetComponent< Character >();
		m_Character.SetCharacterData( loadChar, m_IsPlayer, m_Index );
		m_Character.SetShadow( m_objShadow );
		m_Character.SetObjectHandPosition();

		gameObject.transform.parent 		= _transform;
		gameObject.transform.localPosition 	= new Vector3( 0, 0 , -20.0f );
		gameObject.transform.localRotation 	= Quaternion.identity;
		gameObject.transform.localScale 	= _transform.localScale;
	}

	/// <summary>
	/// Loads the enemy for the current infinity round. Slot 10 is flagged empty and returns before
	/// anything else happens, so an existing model there is left alone.
	/// </summary>
	void LoadInfinitypveNPC()
	{
		if( IndexSlot == 10 )
		{
			m_isCharacter = false;
			return;
		}

		//! 기존 캐릭터가 있으면 지우고 신규 캐릭터 생성
		if( m_Character != null )
			Destroy( m_Character.gameObject );

		List<MuhanDefine.iInfinityPvEBattleRound> iInfinityPvEBattleRound = StaticData.Instance.GetInfinityPvEBattleRound;
		int selectIdx = InGameSystem.Instance.GetInfinityRound ;
		// GetInfinityRound is used directly as a list index and must be below the round list's
		// count.
		MuhanDefine.iInfinityPvEBattleRound iRoundInfo	= iInfinityPvEBattleRound[ selectIdx ];
		GameObject		gameObject;

		iCharacterInfo iCharInfo_t = new iCharacterInfo();
		if(false == StaticData.Instance.CreateCharacter( iRoundInfo.NPCID, out iCharInfo_t ))
			iCharInfo_t = InGameSystem.Instance.DummyPlayerInfo[0];

		StaticData.iMuhan_BT_Char iRefChar_t;
		StaticData.Instance.GetMuhan_BT_Char( iRoundInfo.NPCID, out iRefChar_t);

		// Grade is not overridden here, so SetSkillSort uses the grade from the created record, or
		// from the dummy record on fallback.
		gameObject = MuhanDefine.Define.Instance.CreateObjectFromAssets( iCharInfo_t.AssetID, iCharInfo_t.SubAssetID.ToString( "D4" ) );
		iCharInfo_t.Lev				= iRoundInfo.NPCLevel;
		iCharInfo_t.DirectingType	= (DirectingType)iRoundInfo.DirectingType;
		Dictionary< int, SytaLin.CSkillInfo > arrSkillInfo = SetSkillSort(iRefChar_t, iCharInfo_t);
		iCharInfo_t.Skill			= arrSkillInfo;
		//! 캐릭터 번호 양식을 맞추기 위해 NPC 아이디를 바꿔준다.
		iCharInfo_t.CharID			= iRoundInfo.NPCID;
		iCharInfo_t.Lev				= iRoundInfo.NPCLevel;
		iCharInfo_t.DirectingType	= (DirectingType)iRoundInfo.DirectingType;

		// SetCharacterData receives the record after its CharID has been replaced with the round's
		// NPC id.
		m_Animator 					= gameObject.GetComponent< Animator >();
		m_Character 				= gameObject.GetComponent< Character >();
		m_Character.SetCharacterData( iCharInfo_t, m_IsPlayer, m_Index );
		m_Character.SetShadow( m_objShadow );
		m_Character.SetBossAura( m_objBossAura );
		m_Character.SetObjectHandPosition();

		gameObject.transform.parent 		= _transform;
		gameObject.transform.localPosition 	= new Vector3( 0, 0 , -20.0f );
		gameObject.transform.localRotation 	= Quaternion.identity;
		gameObject.transform.localScale 	= _transform.localScale;
	}

	/// <summary>
	/// Builds the skill map for a character, keyed 0 to n-1 in order. Each value is a CSkillInfo
	/// made from an id parsed out of RefCharacter.Skill, with 0 as its second argument. Skill open
	/// type, attack type and grade decide which positions of the Skill array are used and how many.
	/// int.Parse throws FormatException when a used entry is not a number.
	/// </summary>
	public static Dictionary< int, SytaLin.CSkillInfo > SetSkillSort( StaticData.iMuhan_BT_Char RefCharacter, iCharacterInfo iCharacterInfo )
	{
		Dictionary< int, SytaLin.CSkillInfo> arrSkillInfo = new Dictionary< int, SytaLin.CSkillInfo >();

		int iSkillOpenType = iCharacterInfo.SkillOpenType;
		int iAtkType = iCharacterInfo.AtkType;
		int iGrade = iCharacterInfo.Grade;
		
		// During the default tutorial guide, open type 3 is forced. It matches neither branch
		// below, so the result is an empty map.
		if( InGameTutorialSystem.Instance != null && InGameTutorialSystem.Instance.IsDefaultTutorialGuide == true )
		{
			iSkillOpenType = 3;
		}
		
		// Open type 0 uses grade thresholds 3 and 5 and gives one to three skills. Ranged types
		// use Skill positions 0, 3, 4 and melee types use 0, 1, 3.
		if( 0 == iSkillOpenType )
		{
			// Any positive AtkType counts as ranged; 0 or below takes the melee branch.
			if( 0 < iAtkType ) 
			{
				// 원거리
				if( iGrade < 3 )
				{
					SytaLin.CSkillInfo skill0_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
					arrSkillInfo.Add(0, skill0_t);
				}
				else if( iGrade < 5 )
				{
					SytaLin.CSkillInfo skill0_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
					SytaLin.CSkillInfo skill1_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[3]), 0);
					arrSkillInfo.Add(0, skill0_t);
					arrSkillInfo.Add(1, skill1_t);
				}
				else
				{
					SytaLin.CSkillInfo skill0_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
					SytaLin.CSkillInfo skill1_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[3]), 0);
					SytaLin.CSkillInfo skill2_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[4]), 0);
					arrSkillInfo.Add(0, skill0_t);
					arrSkillInfo.Add(1, skill1_t);
					arrSkillInfo.Add(2, skill2_t);
				}
			}
			else
			{
				if( iGrade < 3 )
				{
					SytaLin.CSkillInfo skill0_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
					arrSkillInfo.Add(0, skill0_t);
				}
				else if( iGrade < 5 )
				{
					SytaLin.CSkillInfo skill0_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
					SytaLin.CSkillInfo skill1_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[1]), 0);
					arrSkillInfo.Add(0, skill0_t);
					arrSkillInfo.Add(1, skill1_t);
				}
				else
				{
					SytaLin.CSkillInfo skill0_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
					SytaLin.CSkillInfo skill1_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[1]), 0);
					SytaLin.CSkillInfo skill2_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[3]), 0);
					arrSkillInfo.Add(0, skill0_t);
					arrSkillInfo.Add(1, skill1_t);
					arrSkillInfo.Add(2, skill2_t);
				}
			}
		}
		else if( iSkillOpenType < 3 )
		{
			if( 0 < iAtkType )
			{
				// 원거리
				if( iGrade < 2 )
				{
					SytaLin.CSkillInfo skill0_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
					arrSkillInfo.Add(0, skill0_t);
				}
				else if( iGrade < 4 )
				{
					SytaLin.CSkillInfo skill0_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
					SytaLin.CSkillInfo skill1_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[3]), 0);
					arrSkillInfo.Add(0, skill0_t);
					arrSkillInfo.Add(1, skill1_t);
				}
				else if( iGrade < 6 )
				{
					SytaLin.CSkillInfo skill0_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
					SytaLin.CSkillInfo skill1_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[3]), 0);
					SytaLin.CSkillInfo skill2_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[1]), 0);
					arrSkillInfo.Add(0, skill0_t);
					arrSkillInfo.Add(1, skill1_t);
					arrSkillInfo.Add(2, skill2_t);
				}
				else
				{
					SytaLin.CSkillInfo skill0_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
					SytaLin.CSkillInfo skill1_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[3]), 0);
					SytaLin.CSkillInfo skill2_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[1]), 0);
					SytaLin.CSkillInfo skill3_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[4]), 0);
					arrSkillInfo.Add(0, skill0_t);
					arrSkillInfo.Add(1, skill1_t);
					arrSkillInfo.Add(2, skill2_t);
					arrSkillInfo.Add(3, skill3_t);
				}
			}
			else
			{
				if( iGrade < 2 )
				{
					SytaLin.CSkillInfo skill0_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
					arrSkillInfo.Add(0, skill0_t);
				}
				else if( iGrade < 4 )
				{
					SytaLin.CSkillInfo skill0_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
					SytaLin.CSkillInfo skill1_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[1]), 0);
					arrSkillInfo.Add(0, skill0_t);
					arrSkillInfo.Add(1, skill1_t);
				}
				else if( iGrade < 6 )
				{
					SytaLin.CSkillInfo skill0_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
					SytaLin.CSkillInfo skill1_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[1]), 0);
					SytaLin.CSkillInfo skill2_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[3]), 0);
					arrSkillInfo.Add(0, skill0_t);
					arrSkillInfo.Add(1, skill1_t);
					arrSkillInfo.Add(2, skill2_t);
				}
				else
				{
					SytaLin.CSkillInfo skill0_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[0]), 0);
					SytaLin.CSkillInfo skill1_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[1]), 0);
					SytaLin.CSkillInfo skill2_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[3]), 0);
					SytaLin.CSkillInfo skill3_t = new SytaLin.CSkillInfo(int.Parse(RefCharacter.Skill[2]), 0);
					arrSkillInfo.Add(0, skill0_t);
					arrSkillInfo.Add(1, skill1_t);
					arrSkillInfo.Add(2, skill2_t);
					arrSkillInfo.Add(3, skill3_t);
				}
			}
		}

		// Open types of 3 or more fall through both branches and return an empty map.
		return arrSkillInfo;
	}

	/// <summary>
	/// 캐릭터 슬롯에 애니메이터를 반환해줍니다.
	/// </summary>
	/// <value>The get animator.</value>
	public Animator		GetAnimator
	{
		get
		{	
			// Null until a loader has spawned a model, and null for a slot flagged empty.
			return m_Animator;
		}
	}

	/// <summary>
	/// 캐릭터 슬롯에 캐릭터 객체를 반환해 줍니다.
	/// </summary>
	/// <value>The get character.</value>
	public Character	GetCharacter
	{
		get
		{	
			// Null under the same conditions as GetAnimator. The infinity enemy reload replaces it
			// with the newly spawned Character.
			return m_Character;
		}
	}

	/// <summary>
	/// 캐릭터 슬롯에 인덱스를 반환 합니다.
	/// </summary>
	/// <value>The index slot.</value>
	public int IndexSlot
	{
		get
		{	
			// Returns m_Index unchanged, with the same per-loader meaning described on that field.
			return m_Index;
		}
	}

	/// <summary>
	/// 캐릭터 슬롯에 캐릭터 정보 상태를 확인 합니다.
	/// </summary>
	/// <value><c>true</c> if is character; otherwise, <c>false</c>.</value>
	public bool IsCharacter
	{
		get
		{	
			// True unless a loader or a mode rule flagged the slot empty. Modes with no case in
			// the dispatch leave it true.
			return m_isCharacter;
		}
	}

	public bool IsGuard
	{
		get
		{	
			// True only for PvP battle slot 0 after a guard record with a positive id has loaded.
			return m_isGuard;
		}
	}

	/// <summary>
	/// 캐릭터가 사이즈 업 (화면에 커지면서 나오는) 연출상태에 진입합니다.
	/// </summary>
	public void		PlaySizeUpCharacter()
	{
		// Needs a legacy Animation component on the slot with a clip named IngameCharacterSizeUp.
		// GetComponent returns null without the component, and the call then throws.
		GetComponent< Animation >().Play( "IngameCharacterSizeUp" );
	}

	/// <summary>
	/// 캐릭터가 기본 크기상태로 자연스럽게 변환합니다.
	/// </summary>
	public void		PlaySizeDefaultCharacter()
	{
		// Same requirement as PlaySizeUpCharacter, with a clip named IngameCharacterSizeDown.
		GetComponent< Animation >().Play( "IngameCharacterSizeDown" );
	}
}
