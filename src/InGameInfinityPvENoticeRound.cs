using UnityEngine;

/// <summary>
/// The round notice of the endless PvE battle: shows the round reached and plays the ready-go
/// animation with the round voice.
/// </summary>
public class InGameInfinityPvENoticeRound : MonoBehaviour
{
	const string m_StrIngameMsgReadyGoNewPvE = "IngameMsgReadyGoNewPvE";

	public UILabel m_LabelRound;

	public InGameAnimationControl m_AniMainInfinityPvEBattle;

	AudioClip m_Audio_Voice_Round;

	public void SetRound()
	{
		m_LabelRound.text = InGameSystem.Instance.GetInfinityRound.ToString();
	}

	public void PlayMainAnimation()
	{
		MuhanDefine.Define.Instance.LoadAudioClipFromAssetBundle("UI_Voice_Round" + (InGameSystem.Instance.InGameRule.BattleRoundCount + 1).ToString() + ".ogg", "IngameSound.ab", out m_Audio_Voice_Round);
		AudioManager.Instance.PlayAudioClip(m_Audio_Voice_Round, false, true);

		m_AniMainInfinityPvEBattle.Play(m_StrIngameMsgReadyGoNewPvE);
	}

	public void StopMainAnimation()
	{
		m_AniMainInfinityPvEBattle.Stop();
	}
}
