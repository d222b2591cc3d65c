/*
 * Turns the first touch into fight input for the player's character each frame. The touch is
 * ignored if it hits a collider, or if the match state, auto battle or a groggy character rules
 * input out. Releasing the touch always lowers defense. In stress mode, holding anywhere attacks.
 * Otherwise the right half of the screen attacks and the left half defends. The animator and
 * character are looked up lazily, and the swap methods rebind them.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    Animator m_Animator;
    Character m_Character;
    // Character Manager.
    public CharacterManager m_CharacterManager;
    // 2D Camera.
    public Camera m_2DCamera;

    void Update()
    {
        // Input runs before the lazy animator lookup, so on the first frame Attack and DefenseOn
        // do nothing, because of their animator checks.
        PlayerInput();
		
		if(m_Animator == null)
			GetAnimatorPlayer();
    }

	public void GetAnimatorPlayer()
	{
		m_Animator = m_CharacterManager.AnimatorPlayer;
        m_Character = m_CharacterManager.CharacterPlayer;
	}
	
    public void ChangeCharacter( int index )
    {
        m_Animator = m_CharacterManager.ChangeCharacter(InGameUser.Player, index);
        m_Character = m_CharacterManager.PlayerSlot.GetCharacter;
    }

    public void CallFriend()
    {
    }

	
    public void NextCharacter()
    {
        m_Animator = m_CharacterManager.NextCharacter(InGameUser.Player);
        m_Character = m_CharacterManager.PlayerSlot.GetCharacter;
    }

    /// <summary>
    /// Player input.
    /// </summary>
    private void PlayerInput()
    {
        if (0 < iPhoneToMouse.touchCount)
        {
            iPhoneToMouse.pos Touch_Info = iPhoneToMouse.GetTouch(0);

            RaycastHit hit = new RaycastHit();
            Ray ray = m_2DCamera.ScreenPointToRay(Touch_Info.position);

            // Release handling comes before every gate below, so lifting the finger lowers defense
            // and hides the skill guide even when input is blocked.
            if (TouchPhase.Ended == Touch_Info.phase)
            {
                DefenseOff();
				InGameSystem.Instance.m_InGameUI.m_PanelInGame.SetSkillGuideHide();
            }

            // A touch whose ray hits any collider is not used as attack or defense.
            if (Physics.Raycast(ray, out hit))
            {
                return;
            }

            if( !InGameSystem.Instance.IsReady || !InGameSystem.Instance.IsNextRoundStart )
                return;

            if( InGameSystem.Instance.GameState == InGameState.Skill )
                return;

            if( InGameSystem.Instance.GameState == InGameState.KO )
                return;

            if( InGameSystem.Instance.GameState == InGameState.KO_FEVER )
                return;

            if( InGameSystem.Instance.GameState == InGameState.Result )
                return;

            // Auto battle blocks manual input only outside story and special modes.
            if (MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_StoryMode || 
				MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_SpecialMode)
            {
    
            }
            else
            {
                if (MuhanDefine.Define.Instance.InGamePlayerAutoBattle == true)
                    return;
            }

            if (m_Character.GetCharacterInfo.State == MuhanDefine.CharacterState.Groggy)
                return;

			if( MuhanDefine.StartGameInfo.IsStressMode() == true )
            {
            	if (TouchPhase.Moved == Touch_Info.phase || TouchPhase.Stationary == Touch_Info.phase)
	                Attack();
            }
            else
            {
	            // The midpoint uses integer division. For a width of 1080 the split is at 540, and
	            // a touch at exactly x = 540 neither attacks nor defends.
	            if (TouchPhase.Moved == Touch_Info.phase || TouchPhase.Stationary == Touch_Info.phase)
		                if ((Screen.width / 2) < Touch_Info.position.x)
		                    Attack();
	
	            if (TouchPhase.Moved == Touch_Info.phase || TouchPhase.Stationary == Touch_Info.phase)
		                if ((Screen.width / 2) > Touch_Info.position.x)
		                    DefenseOn();
            }
        }
    }

    /// <summary>
    /// Character attack input.
    /// </summary>
    private void Attack()
    {
        if( m_Animator )
        {
            m_Animator.SetBool("Defense", false);

            // In fever mode, the Fever flag is raised unless it is already set or the player
            // animator is in a skill-tagged state. In those cases the character's PrecedeInput
            // flag is set instead. The same fallback applies to Attack outside fever.
            if( InGameSystem.Instance.FeverPlayerMode )
            {
                AnimatorStateInfo Info = m_CharacterManager.AnimatorPlayer.GetCurrentAnimatorStateInfo(0);

                if( !m_Animator.GetBool("Fever") && !Info.IsTag("Skill") )
                {
                    m_Animator.SetBool("Fever", true);
                }
                else
                {
                    m_Character.PrecedeInput = true;
                }
            }
            else
            {
                if (!m_Animator.GetBool("Attack"))
                {
                    m_Animator.SetBool("Attack", true);
                }
                else
                {
                    m_Character.PrecedeInput = true;
                }
            }
        }
    }

    /// <summary>
    /// Character deffense input.
    /// </summary>
    private void DefenseOn()
    {
        if( m_Animator )
        {
            // Defending clears PrecedeInput together with the Fever and Attack flags, so no
            // earlier attack input carries over.
            m_Character.PrecedeInput = false;
            m_Animator.SetBool("Fever", false);
            m_Animator.SetBool("Attack", false);

            if (!m_Animator.GetBool("Defense"))
                m_Animator.SetBool("Defense", true);
        }
    }

    /// <summary>
    /// Character deffense button none input.
    /// </summary>
    private void DefenseOff()
    {
        if (m_Animator)
        {
            if( m_Animator.GetBool("Defense") )
                m_Animator.SetBool("Defense", false);
        }
    }
}
