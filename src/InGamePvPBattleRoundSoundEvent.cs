/*
 * Plays the PvP round sounds. PlayVSEffectSound loads a numbered versus-impact clip from
 * OutgameSound.ab, so Impact 2 loads UI_Versus_Impact2.ogg. PlayStart loads the start clip from
 * IngameSound.ab. Each call reloads its clip into a field before playing it.
 */
using UnityEngine;

public class InGamePvPBattleRoundSoundEvent : MonoBehaviour
{
	public	SysFontText[]	m_Notice_Round_PvPUser_Text					= null;
	public	UILabel[]		m_Notice_Round_PvPWinCount					= null;			
	public	UITexture[]		m_Notice_Round_PvPUser_Texture				= null;			
	public	ParticleSystem[]m_Notice_Round_Particle						= null;			
	public	GameObject[]	m_objNotice_Round_PvPCount					= null;

	private AudioClip		m_Audio_Versus_Impact						= null;
	private AudioClip		m_Audio_Go									= null;

	public void PlayVSEffectSound( int Impact )
	{
		MuhanDefine.Define.Instance.LoadAudioClipFromAssetBundle( "UI_Versus_Impact"+Impact+".ogg", "OutgameSound.ab",out  m_Audio_Versus_Impact );	
		AudioManager.Instance.PlayAudioClip( m_Audio_Versus_Impact, false, true );
	}

	public void PlayStart()
	{
		MuhanDefine.Define.Instance.LoadAudioClipFromAssetBundle( "IN_037.ogg", "IngameSound.ab",out  m_Audio_Go );
		AudioManager.Instance.PlayAudioClip( m_Audio_Go, false, true );
	}
}
