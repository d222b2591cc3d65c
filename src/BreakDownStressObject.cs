/*
 * Runs a breakable target that loses HP on each hit and shows one of several Animation children as
 * its HP falls through equal bands. Start loads hit sounds for the object's material and splits
 * the total HP across the stages. Damage applies hits, plays sounds and effects, and at zero HP
 * puts the game into KO. Update then waits out the Ko clip, resets HP and plays Appearance, and
 * hands the game back to Play once that clip ends. SetEffect must be called before the first
 * Damage, because every hit plays an effect through m_charEffect.
 */
using UnityEngine;


public class BreakDownStressObject : MonoBehaviour {
	
	/// <summary>
	/// Object phase driven by Update while the game is in KO; the default value is PLAY.
	/// </summary>
	enum EState
	{
		PLAY	,
		KO  	,
		APPERRANCE,
	};
	
	public EOBJECT_MATERIAL	m_material;
	/// <summary>
	/// One Animation per damage stage, from intact to most broken; SetAnimation keeps only the
	/// current stage's GameObject active.
	/// </summary>
	public Animation[]	m_arrAnimation;
	
	public int			m_iTotalHP;
	
	private Animation	m_CurrAnim;
	
	private int			m_iCurrentHP;
	/// <summary>
	/// HP per stage, found by integer division: 1000 total over 3 stages gives 333.
	/// </summary>
	private int			m_iUnitHP;
	/// <summary>
	/// When current HP drops to this value or below, the next stage is shown.
	/// </summary>
	private int			m_iNextDamageCheckHP;
	
	private int			m_iCurrAnimIndex;
	
	/// <summary>
	/// Countdown in seconds, loaded with the length of the Ko or Appearance clip and reduced by
	/// Update.
	/// </summary>
	private float		m_fAnimCheckTime;
	private EState		m_state;
	
	private AudioClip 	m_AudioChangePhase; 	
	private AudioClip[]	m_AudioMaterial;
	
	/// <summary>
	/// Alternates hits between the BlowA and BlowB clips.
	/// </summary>
	private bool		m_bBlowFirst = true;
	
	/// <summary>
	/// Local transform values that SetPosition applies once the object is parented under its slot.
	/// </summary>
	public Vector3 m_position = Vector3.zero;
	public Vector3 m_rotation = Vector3.zero;
	public Vector3 m_scale    = Vector3.one;
	
	
	//이펙트
	CharacterEffect m_charEffect;
	
	void Start ()
	{
		SetAnimation(m_iCurrAnimIndex);
		
		// Each listed material loads its own hit clips into m_AudioMaterial and the shared burst
		// clip used for a stage change.
		switch (m_material)
		{
		case EOBJECT_MATERIAL.GLASS:
			m_AudioMaterial = new AudioClip[2];
			InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("Stress_GlassTapa1.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioMaterial[0]);
			InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("Stress_GlassTapa2.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioMaterial[1]);
			InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("StressTapa_CarBurst.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioChangePhase);
			break;
		case EOBJECT_MATERIAL.METAL:
			m_AudioMaterial = new AudioClip[3];
			InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("Stress_MetalTapa1.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioMaterial[0]);
			InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("Stress_MetalTapa2.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioMaterial[1]);
			InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("Stress_MetalTapa3.ogg",  INGAMEAUDIO_TYPE.EFFECT, out m_AudioMaterial[2]);
			InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("StressTapa_CarBurst.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioChangePhase);
			break;
		case EOBJECT_MATERIAL.STONE:
			m_AudioMaterial = new AudioClip[2];
			InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("Stress_StoneTapa1.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioMaterial[0]);
			InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("Stress_StoneTapa2.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioMaterial[1]);
			InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("StressTapa_CarBurst.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioChangePhase);
			break;
		case EOBJECT_MATERIAL.CAR:
			m_AudioMaterial = new AudioClip[2];
			InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("StressTapa_Car1.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioMaterial[0]);
			InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("StressTapa_Car2.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioMaterial[1]);
			InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("StressTapa_CarBurst.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioChangePhase);
			break;
		}
		
		// Example: 1000 HP over 4 stages gives a unit of 250 and a first threshold of 750.
		m_iUnitHP	= m_iTotalHP / m_arrAnimation.Length;
		m_iCurrentHP = m_iTotalHP;
		m_iNextDamageCheckHP = m_iTotalHP - m_iUnitHP;
	}
	
	void Update ()
	{
		// Update does nothing unless the game is in KO, which Damage sets at zero HP.
		if (InGameSystem.Instance.GameState == InGameState.KO)
		{
			m_fAnimCheckTime -= Time.deltaTime;
			
			if (m_state == EState.KO)
			{
				// When the Ko clip has run out, the HP setup from Start is repeated, stage 0 is
				// shown, and the Appearance clip is timed the same way.
				if (0.0f >= m_fAnimCheckTime)
				{
					m_iCurrAnimIndex = 0;
					
					m_iUnitHP	= m_iTotalHP / m_arrAnimation.Length;
					m_iCurrentHP = m_iTotalHP;
					m_iNextDamageCheckHP = m_iTotalHP - m_iUnitHP;
					
					SetAnimation(m_iCurrAnimIndex);
					
					AnimationState state = m_CurrAnim.PlayQueued("Appearance", QueueMode.PlayNow);
					m_fAnimCheckTime = state.length;
					
					m_state = EState.APPERRANCE;
				}
			}
			else if (m_state == EState.APPERRANCE)
			{
				if (0.0f >= m_fAnimCheckTime)
				{
					// Setting the game back to Play also stops Update from acting until the next
					// KO.
					m_state = EState.PLAY;
					InGameSystem.Instance.GameState = InGameState.Play;
					
					
				}
			}
		}
		
	}
	
	
	/// <summary>
	/// Activates only the child at activeIndex. An index past the array deactivates every child and
	/// leaves m_CurrAnim null.
	/// </summary>
	void SetAnimation(int activeIndex)
	{
		for (int i = 0; i < m_arrAnimation.Length; ++i)
		{
			Animation anim = m_arrAnimation[i];
			anim.gameObject.SetActive((activeIndex == i)? true : false);
		}
		
		if (m_arrAnimation.Length > activeIndex)
			m_CurrAnim = m_arrAnimation[activeIndex];
		else
			m_CurrAnim = null;
	}
	
	public void Damage(int iDamage, MuhanDefine.HitPosition eHitPosition)
	{
		//메모리 누수문제가 발생하고 있어서 일단 임시처리 한다.
		InGameSystemEvent.DamageEvent(null, iDamage);
		
		// Random.Range with ints excludes the upper bound, so any clip in the array can be picked.
		AudioManager.Instance.PlayAudioClip(m_AudioMaterial[Random.Range(0, m_AudioMaterial.Length)]);
		
		m_iCurrentHP -= iDamage;
		// Trace with 1000 HP, 4 stages and a unit of 250: a 300 hit leaves 700, which is at or
		// below 750, so the threshold moves to 500 and stage 1 shows. One hit advances at most one
		// stage, so a 600 hit also only reaches stage 1.
		if (m_iNextDamageCheckHP >= m_iCurrentHP)
		{
			 m_iNextDamageCheckHP -= m_iUnitHP;
			
			// Clamped so the index stays on the last stage.
			m_iCurrAnimIndex = Mathf.Min((m_iCurrAnimIndex + 1), m_arrAnimation.Length-1);
			SetAnimation(m_iCurrAnimIndex);
			
			AudioManager.Instance.PlayAudioClip(m_AudioChangePhase);
		}
		
		
		if (null != m_CurrAnim)
		{
			if (m_bBlowFirst)
				m_CurrAnim.PlayQueued("BlowA", QueueMode.PlayNow);
			else
				m_CurrAnim.PlayQueued("BlowB", QueueMode.PlayNow);
				
			m_bBlowFirst = !m_bBlowFirst;
			
		}
		
		// The Ko clip's length becomes the countdown that Update waits out before the
		// reappearance.
		if (0 >= m_iCurrentHP)
		{
			InGameSystem.Instance.GameState = InGameState.KO;
			m_state = EState.KO;
			AnimationState state = m_CurrAnim.PlayQueued("Ko", QueueMode.PlayNow);
			m_fAnimCheckTime = state.length;
			
			InGameSystem.Instance.InGameRule.SetKO(InGameUser.None);
		}
		
		
		// Any hit position other than Upper plays the bottom hit effect.
		if (MuhanDefine.HitPosition.Upper == eHitPosition)
		{
			m_charEffect.PlayHitTop();
		}
		else
		{
			m_charEffect.PlayHitBottom();
		}
	}
	
	/// <summary>
	/// Must be called before Damage, which plays hit effects through this reference.
	/// </summary>
	public void SetEffect(CharacterEffect effect)
	{
		m_charEffect = effect;
	}
	
	/// <summary>
	/// Values are local, so they are relative to the parent set by the slot.
	/// </summary>
	public void SetPosition()
	{
		gameObject.transform.localPosition = m_position;
		gameObject.transform.localEulerAngles = m_rotation;
		gameObject.transform.localScale = m_scale;
	}
	
	public CharacterEffect GetCharacterEffect
	{
		get
		{
			return m_charEffect;
		}
	}
}
