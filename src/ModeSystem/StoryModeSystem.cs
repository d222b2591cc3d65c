using MuhanDefine;

namespace ModeSystem
{
	/// <summary>
	/// Round rules for story and special stages. As in building mode the player fights the stage's
	/// NPCs one after another; between NPCs the half result is shown, and the last KO ends in the
	/// story result.
	/// </summary>
	public class StoryModeSystem : BuildingModeSystem
	{
		protected override bool IsNextNPCCharacter()
		{
			return InGameSystem.Instance.m_CharacterManager.IsNextNPCCharacterStoryMode();
		}
		
		public override void SetUI()
		{
			// 다음 캐릭터 UI 바인드
			InGameSystem.Instance.PlayerCharacter = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;
			InGameSystem.Instance.NPCCharacter = InGameSystem.Instance.m_CharacterManager.CharacterNPC;

			InGameSystem.Instance.m_InGameUI.SetPlayerUI();
			InGameSystem.Instance.m_InGameUI.SetNPCUI();
			
			InGameSystem.Instance.m_InGameUI.SetStoryModeUIActive();
			
			InGameSystem.Instance.PlayerCharacter.AI_SetAnimatorInfo();
			InGameSystem.Instance.NPCCharacter.AI_SetAnimatorInfo();
			
			m_bFinish = false;
		}
		
		/// <summary>
		/// Called when the half result panel closes. The panel has already counted the NPC just
		/// beaten, so the next NPC comes in without counting again.
		/// </summary>
		public override void Half_Resume()
		{
			InGameSystem.Instance.NPCCharacter.RestoreAllSkillBuffAttribute();
			
			InGameSystem.Instance.m_CharacterManager.NextCharacter( InGameUser.NPC );
			InGameSystem.Instance.NPCCharacter = InGameSystem.Instance.m_CharacterManager.CharacterNPC;
	
			InGameSystem.Instance.m_InGameUI.SetNPCUI();
			InGameSystem.Instance.NPCCharacter.AI_SetAnimatorInfo();
			
			InGameSystem.Instance.m_InGameUI.SetInteractionCenterUI();
			
			if( InGameSystem.Instance.NPCCharacter.GetCharacterInfo.DirectingType == DirectingType.Boss ) {
				InGameSystem.Instance.m_InGameUI.PlayNoticeBoss();
				InGameSystem.Instance.m_InGameUI.SetBackgroundBoss( true );
			}
			else {
				InGameSystem.Instance.NPCCharacter.PlayAppearance();
				InGameSystem.Instance.GameState = InGameState.Play;
			}

			InGameSystem.Instance.m_InGameUI.SetHPBarDefault();
		}
		
		/// <summary>
		/// The fight begins: the in-battle tutorial's guide starts here.
		/// </summary>
		public override void MSG_READY()
		{
			base.MSG_READY();
			InGameTutorialSystem.Instance.PlayTutorial();
		}
		
		public override void Half_Result()
		{
			InGameSystem.Instance.m_InGameUI.ResultHalf();
		}
		
		public override void Result()
		{
			InGameSystem.Instance.m_InGameUI.Result( Winner );
		}
	}
}
