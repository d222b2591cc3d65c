/*
 * Shows the three-slot PvP battle team, lets the player preview a joined character's skills and 3D
 * model, and, while the static select mode is above zero, asks the server to put the character
 * held in UIPanelCharacterInfo._cinfo into a clicked slot. EnterPanel only raises a flag, and
 * Update rebuilds the slots from iLogin.Inst.ArrPvPChars on the next frame. Picking a character
 * starts a five-frame countdown in Update before its model loads. The server reply clears the
 * character's old slot, writes the new team indices back into the shared character lists, then
 * rebuilds the panel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MuhanDefine;
using SytaLin;

public class UIPanelVSTeam : UIPopupPanel {
	/// <summary>
	/// Any value above zero means assign mode. It is reset to zero on disable, on cancel and on
	/// every server reply.
	/// </summary>
	public static int _SelectMode = 0;

	private GameMain		m_maingame;
	private bool			m_isUpdateTeam = false;

	/// <summary>
	/// Frames left before the 3D model loads. Each new pick sets it back to 5, so quick reselection
	/// restarts the wait and only the last pick is loaded.
	/// </summary>
	private int				m_3dcharacterCount = 0;
	
	private iCharacterInfo	m_selectCharacter = new iCharacterInfo();

	private UIPanelTutorial m_panelTutorial = null; 
	
	public GameObject 						m_BtnClose 		= null;
	
	public UIPanelTeamCharacterListContent[] m_joinedChar;
	public UICharacterInfo  				m_selectChar;
	
	public GameObject[] 					m_objCharEmpty	= null;
	public GameObject						m_objInfoEmpty	= null;
	public GameObject						m_objInfo		= null;
	
	public GameObject						m_charParent	= null;
	
	public GameObject[]						m_joinArrow;
	
	public UIViewport						m_vportCamera;

	public UISkillSlot[] 					m_skillInfo;	

	/// <summary>
	/// The three joined slots share one handler, which finds the slot index by comparing the
	/// clicked object. A click on the panel itself cancels select mode, but only while its collider
	/// is enabled.
	/// </summary>
	void Awake() {
		OnAwake();
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox 	= m_maingame.m_panel_msgbox;
		m_panel_loading	= m_maingame.m_panel_loading;

		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_joinedChar[0].gameObject, onClickJoinCharacter);
		Define.Instance.AddClickEventListener(m_joinedChar[1].gameObject, onClickJoinCharacter);
		Define.Instance.AddClickEventListener(m_joinedChar[2].gameObject, onClickJoinCharacter);
		Define.Instance.AddClickEventListener(m_objCharEmpty[0], onClickEmptyJoinSlot);
		Define.Instance.AddClickEventListener(m_objCharEmpty[1], onClickEmptyJoinSlot);
		Define.Instance.AddClickEventListener(m_objCharEmpty[2], onClickEmptyJoinSlot);
		Define.Instance.AddClickEventListener(gameObject, onClickCancelSelectMode);
	}

	void OnEnable() {
		UIPanelTeamList._ViewType = UIPanelTeamList.EType.VSTeam;
		UIPanelCharacterInfo._ViewType = UIPanelCharacterInfo.EType.PvPInfo;
		m_vportCamera.sourceCamera = m_maingame.m_uicamera2d;
		m_maingame.m_panelMain.GetPanelTeamList().setPanelTabIndex(TeamManageTab.TeamManage);
		
		m_panelTutorial = UnityEngine.Object.FindObjectOfType<UIPanelTutorial>();
	}

	void OnDisable() {
		_SelectMode = 0;
		if( m_isUpdateTeam == true ) {
			m_isUpdateTeam = false;
		}
	}

	void Update() {
		if( m_isEntered ) {
			m_isEntered = false;
			SetEntered();
		}
		// Loads on the frame the count drops from 1 to 0, using whatever m_selectChar holds by
		// then.
		if( m_3dcharacterCount > 0 ) {
			if(--m_3dcharacterCount == 0) {
				StartCoroutine(setCharacter3D(m_selectChar.get_info()));
			}
		}
	}

	void SetEntered() {
		if( Define.Instance.isTestMode == true ) {
			return;
		}
		// The panel's own collider catches clicks outside the slots only while selecting, so those
		// clicks cancel the mode.
		gameObject.collider.enabled = ( _SelectMode > 0 );
		for( int i = 0; i < 3; ++ i ) {
			// Arrows stay hidden while a tutorial panel exists in the scene.
			bool b = ( _SelectMode > 0 && m_panelTutorial == null );
			
			m_joinArrow[ i ].SetActive( b );
			// Slots 2 and 3 get no arrow while slot 1 is empty, so slot 1 has to be filled first.
			if( i > 0 && iLogin.Inst.ArrPvPChars[ 0 ].CharID == 0 ) {
				m_joinArrow[ i ].SetActive( false );
			}

			m_objCharEmpty[i].SetActive( iLogin.Inst.ArrPvPChars[i].CharID == 0 );
			m_joinedChar[i].gameObject.SetActive( iLogin.Inst.ArrPvPChars[i].CharID > 0 );
			if( iLogin.Inst.ArrPvPChars[i].CharID > 0 ) {
				m_joinedChar[i].set_charinfo( iLogin.Inst.ArrPvPChars[i], 1 );
			}
		}
		
		// The preview shows the first filled slot. If all three have CharID 0, the empty-info
		// object is shown instead.
		bool hasChar = false;
		for( int i = 0; i < 3; ++ i ) {
			if( iLogin.Inst.ArrPvPChars[ i ].CharID > 0 ) {
				setCurrentJoinCharacterInfo( i );
				hasChar = true;
				break;
			}
		}
		m_objInfoEmpty.SetActive( !hasChar );
		m_objInfo.SetActive( !m_objInfoEmpty.activeSelf );
	}

	public override void EnterPanel() {
		m_isEntered = true;
		m_popuppanelEntered = true;
		
		SetViewportCameraToGameMain();
	}

	public override void ExitPanel() {
		m_popuppanelEntered = false;
	}

	public void onEventAnimation(int intValue )
	{
	}

	IEnumerator setCharacter3D(iCharacterInfo ib) {
		m_maingame.load_character(ib, m_charParent.transform, LayerMask.NameToLayer("GUI3DViewport"), true, true);
		m_maingame.apply_characterAnim(m_charParent.GetComponentInChildren<Animator>(), false);
		yield return null;
	}

	/// <summary>
	/// Empty slots (CharID 0) leave the current preview unchanged.
	/// </summary>
	void setCurrentJoinCharacterInfo( int index ) {
		if( iLogin.Inst.ArrPvPChars[index].CharID == 0 ) {
			return;
		}
		m_selectCharacter = iLogin.Inst.ArrPvPChars[index];
		iCharacterInfo cm = m_selectCharacter;

		GameMain.SetCharacterSkillSlot( m_selectCharacter, m_skillInfo );

		for( int i = 0; i < 3; ++ i ) {
			m_joinedChar[ i ].m_objSelected.SetActive( i == index );
		}
		m_selectChar.set_charinfo(cm);
		m_3dcharacterCount = 5;
	}
	
	public void SetCancelSelectMode() {
		onClickCancelSelectMode( gameObject );
	}

	void onClickJoinCharacter( GameObject go ) {
		for( int i = 0; i < 3; ++i ) {
			if( m_joinedChar[i].gameObject == go ) {
				m_maingame.playAudioClip("UI_Select.ogg", false);
				if( _SelectMode > 0 ) {
					if( i > 0 && iLogin.Inst.ArrPvPChars[ 0 ].CharID == 0 ) {
						return;
					}
					// Team indices are 1-based, so slot i matches index i+1. Clicking the slot the
					// character already holds just cancels select mode.
					if( UIPanelCharacterInfo._cinfo.PvPBattleTeamIdx == ( i + 1 ) ) {
						onClickCancelSelectMode( gameObject );
					} else {
						// Sends team index i+1; for example, the third slot (i = 2) sends 3. The
						// reply arrives in UpdatePvPBattleTeamInfoCallback.
						StartNetworkLoading();		
						WebClient.Instance.EventDelegate.OnUpdatePvPBattleTeamInfo = UpdatePvPBattleTeamInfoCallback;
						SytaLin.CUpdatePvPBattleTeamInfoRequest req = new SytaLin.CUpdatePvPBattleTeamInfoRequest();
						req.eUpdateTeamIdx = (SytaLin.EPARTY_INDEX)(i+1);
						req.i16CharSlot = (short)UIPanelCharacterInfo._cinfo.Slot;
						WebClient.Instance.Command.UpdatePvPBattleTeamInfo( req );						
					}
				} else {
					// Outside select mode, clicking the character already previewed (matched by
					// Slot) hands it to the info panel via _cinfo. Clicking any other slot
					// previews that one instead.
					if( m_selectCharacter.Slot == iLogin.Inst.ArrPvPChars[ i ].Slot ) {
						UIPanelCharacterInfo._cinfo = m_selectCharacter;
						go.SendMessage("onAnimActivityTriggerEvent");
					} else {
						setCurrentJoinCharacterInfo(i);
					}
				}
				break;
			}
		}
	}
	
	public void onClickEmptyJoinSlot( GameObject go ) {
		if( _SelectMode > 0 ) {
			// Maps the empty slot objects to team indices 1, 2 and 3. Any object other than the
			// second or third keeps 1.
			int index = 1;
			
			if( go == m_objCharEmpty[1] ) {
				index = 2;
			} else if( go == m_objCharEmpty[2] ) {
				index = 3;
			}
			// Returns without a request when the selected character already has team index 1.
			if( UIPanelCharacterInfo._cinfo.PvPBattleTeamIdx == 1 ) {
				return;
			}
			if( index > 1 && iLogin.Inst.ArrPvPChars[ 0 ].CharID == 0 ) {
				return;
			}	
			StartNetworkLoading();		
			WebClient.Instance.EventDelegate.OnUpdatePvPBattleTeamInfo = UpdatePvPBattleTeamInfoCallback;
			SytaLin.CUpdatePvPBattleTeamInfoRequest req = new SytaLin.CUpdatePvPBattleTeamInfoRequest();
			req.eUpdateTeamIdx = (SytaLin.EPARTY_INDEX)index;
			req.i16CharSlot = (short)UIPanelCharacterInfo._cinfo.Slot;
			WebClient.Instance.Command.UpdatePvPBattleTeamInfo( req );
		}
	}

	void onClickCancelSelectMode( GameObject go ) {
		gameObject.collider.enabled = false;
		_SelectMode = 0;
		for( int i = 0; i < 3; ++ i ) {
			m_joinArrow[ i ].SetActive( false );
		}
	}

	void onClickClose( GameObject go ) {
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		m_maingame.setDefaultViewType();
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	void UpdatePvPBattleTeamInfoCallback( SytaLin.CUpdatePvPBattleTeamInfoNotify notify ) {
		bool result 	= notify.Result;
		int errorCode 	= notify.ErrorCode;
	
		// Select mode ends whatever the result, so a failed request also drops the arrows.
		StopNetworkLoading();
		for( int i = 0; i< 3; ++ i ) {
			m_joinArrow[ i ].SetActive( false );
		}
		_SelectMode = 0;
		
		if ( result ) {
			m_isUpdateTeam = true;
			int eteam = 0;
			int slot = 0;
			
			// Any PvP slot that still holds the moved character is cleared first. The dictionary
			// then maps character slots to new team indices.
			if ( notify.DicUpdateTeamInfo != null ) {
				for( int i = 0; i < 3; ++ i ) {
					if( iLogin.Inst.ArrPvPChars[ i ].Slot == UIPanelCharacterInfo._cinfo.Slot ) {
						iLogin.Inst.ArrPvPChars[ i ].CharID = 0;
						m_joinedChar[i].gameObject.SetActive( false );
						m_objCharEmpty[ i ].SetActive( true );
					}						
				}
				
				foreach (KeyValuePair<short, SytaLin.EPARTY_INDEX> entity in notify.DicUpdateTeamInfo)
				{
					slot = entity.Key;
					eteam = (int)entity.Value;
					for( int i = 0; i < iLogin.Inst.ArrChars.Count; ++ i ) {
						iCharacterInfo cm = iLogin.Inst.ArrChars[ i ];
						
						if( (int)cm.Slot == slot ) {
							cm.PvPBattleTeamIdx = eteam;
							iLogin.Inst.change_character_value( slot, cm );
							m_maingame.m_panelMain.GetPanelTeamList().updateSlotCharacter( cm.Slot ); 
							// Zero means the character left the team. Otherwise it goes to
							// ArrPvPChars[index - 1]; for example, index 2 fills the second slot.
							if( eteam > 0 ) {
								int iptc = eteam - 1;
								iLogin.Inst.ArrPvPChars[ iptc ] = cm;

								m_joinedChar[iptc].gameObject.SetActive( true );
								
								m_joinedChar[iptc].set_charinfo( cm, 1 );
								
								m_objCharEmpty[iptc].SetActive( false );
								
								setCurrentJoinCharacterInfo( iptc );
							}
							break;
						}
					}
				}

				// Rebuilds from ArrPvPChars, so the preview falls back to the first filled slot.
				SetEntered(); 
				m_maingame.m_panelMain.GetPanelTeamList().onRetrySort();
				m_maingame.adjustment_character3d(m_selectChar.get_info().CharID);
			}			
		} else {
			// On failure, the server's error code is turned into a message box.
			OpenMessageBox(GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK);
		}
	}
}
