/*
 * Fills the stage intro panel's labels from the current act, stage, difficulty and game type when
 * Play is called. The act, stage and difficulty are written first. A branch per game type then
 * sets the stage description and may overwrite the act and stage labels. Tutorial mode finally
 * hides the stage and difficulty labels.
 */
using UnityEngine;

public class InGamePanelStage : MonoBehaviour {

	public UILabel m_Act;
	public UILabel m_Stage;
	public UILabel m_StageInfo;
	public UILabel m_Difficulty;

	public void Play()
	{		
		// The converted act number both labels the act and indexes m_selectDifficulty below.
		int Act = MuhanDefine.Define.Instance.GetGameAct( GameMain.m_selectAct );

		// The tutorial text set here is still replaced by the building, infinity PvE or special
		// branches further down, which write m_Act again.
		if( InGameTutorialSystem.Instance.IsDefaultTutorialGuide )
			m_Act.text = Localization.instance.Get( "StartTutorial");
		else 
			m_Act.text = Localization.instance.Get( "ActNo", Act );

		m_Stage.text = Localization.instance.Get( "StageNo", GameMain.m_selectstage );

        if( MuhanDefine.StartGameInfo.GameType != SytaLin.EGAME_TYPE.eGameType_PenetrateBuilding )
		{
			int gameDifficult = GameMain.m_selectDifficulty[Act];
			
			// Only values 0, 1 and 2 are handled; any other value leaves the difficulty label's
			// text and color as they were.
			if(gameDifficult == 0)
			{
				m_Difficulty.text = Localization.instance.Get("NORMAL");
				m_Difficulty.color = new Color(0.5098039f, 0.9098039f, 0.1215686f, 1f);
			}
			else if(gameDifficult == 1)
			{
				m_Difficulty.text = Localization.instance.Get("HARD");
				m_Difficulty.color = new Color(0.09411765f, 0.7372549f, 1f, 1f);
			}
			else if(gameDifficult == 2)
			{
				m_Difficulty.text = Localization.instance.Get("HELL");
				m_Difficulty.color = new Color(1f, 0.2627451f, 0.09411765f, 1f);
			}
		}

        if( MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_StoryMode)
        {
            MuhanDefine.iStageData stageData = StaticData.Instance.get_stageinfo(GameMain.m_selectAct, GameMain.m_selectstage);

            m_StageInfo.text = Localization.instance.Get( stageData.DescKey );      
		}
		else if( MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_PenetrateBuilding )
		{
			m_Act.text = Localization.instance.Get( "BuildingAct");
			// The floor is shown one higher than the stored value, so floor 0 reads as stage 1.
			m_Stage.text = Localization.instance.Get( "BuildingStageNo", MuhanDefine.StartGameInfo.SelectedMuhanBuildingFloor + 1 );	
		}
		else if( MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_InfinityPvEBattle )
		{
			m_Act.text = string.Empty;
			m_Stage.text = KeyTextReader.Instance.Get( "InfinityPveBattleStageIntro" );
			m_StageInfo.text = string.Empty;
		}
		else 
		{
			// Any game type not matched above is shown as a special stage: its description is read
			// into a fresh iStageData passed by ref, and the difficulty label is blanked.
			MuhanDefine.iStageData stageData;
			
			stageData = new MuhanDefine.iStageData();
			
			StaticData.Instance.get_specialStageInfo(GameMain.m_selectAct, 
			                                         GameMain.m_selectstage, ref stageData);
			
			m_StageInfo.text = Localization.instance.Get( stageData.DescKey );            
            m_Act.text = "SPECIAL" ;
			m_Stage.text = "STAGE";
			m_Difficulty.text = string.Empty;
		}

		if( InGameTutorialSystem.Instance.IsDefaultTutorialGuide )
		{
			m_Stage.gameObject.SetActive(false);
			m_Difficulty.gameObject.SetActive(false);
		}
	}
}
