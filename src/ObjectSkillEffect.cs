/*
 * Shows per-character skill effects by kind. The first Play for a kind loads its prefab from
 * Resources under this transform and caches the object, its child particle systems and, for three
 * kinds, its root Animation. Later Plays reuse the cached object: they reactivate it, clear and
 * restart every particle system, and replay the named clip. Stop halts the particles and clip and
 * deactivates the object, so it can be played again without loading it a second time.
 */
using UnityEngine;

public class ObjectSkillEffect : MonoBehaviour {
	
	/// <summary>
	/// Clip names played on the Animation of the Sonic, Kiwon and Padong prefabs.
	/// </summary>
	private string m_AniSonicEffectName = "Effect_Sonicboom";
	private string m_AniKiwonEffectName = "Effect_kiwoncham";
	private string m_AniPadongEffectName = "Effect_Padong";
	
	
	/// <summary>
	/// Null until the first Play of that kind; after that it is reused and only switched on and
	/// off.
	/// </summary>
	private GameObject m_objCoffee;
	private GameObject m_objNoodle;
	private GameObject m_objSalt;
	private GameObject m_objSonic;
	private GameObject m_objKiwon;
	private GameObject m_objPadong;
	
	
	private ParticleSystem[] m_ParCoffeeEffect;
	private ParticleSystem[] m_ParNoodleEffect;
	private ParticleSystem[] m_ParSaltEffect;
	private ParticleSystem[] m_ParSonicEffect;
	private Animation 	   	 m_AniSonicEffect;
	private ParticleSystem[] m_ParKiwonEffect;
	private Animation 		 m_AniKiwonEffect;
	private ParticleSystem[] m_ParPadongEffect;
	private Animation 		 m_AniPadongEffect;
	
	
	/// <summary>
	/// The parent is set before the local position so that pos is relative to the parent. Scale is
	/// reset to one.
	/// </summary>
	public GameObject InstantiateMainPanelMember(string path, Transform parent, Vector3 pos)
	{
		GameObject obj = (GameObject)Instantiate(Resources.Load(path));
		obj.transform.parent = parent;
		obj.transform.localPosition = pos;
		obj.transform.localScale = Vector3.one;
		
	    return obj;
	}
	public void PlayObjectSkillEffect(EObjectSkillEffect ObjectEffect)
	{
		switch(ObjectEffect)
		{
		case EObjectSkillEffect.Coffee:
			if (null == m_objCoffee)
			{
				// Callers pass Vector3.one, so each effect sits at local (1, 1, 1) under this
				// object.
				m_objCoffee = InstantiateMainPanelMember("Ingame/Skill_Effect/Skill_coffee", this.transform, Vector3.one);

				if (null != m_objCoffee)
				{
					m_ParCoffeeEffect = m_objCoffee.GetComponentsInChildren<ParticleSystem>();
				}
			}
			
			if ( null != m_objCoffee)
			{
				m_objCoffee.SetActive(true);
				
				// Clear before Play removes leftover particles from the last run, so the effect
				// starts from nothing.
				for(int i = 0 ; i < m_ParCoffeeEffect.Length ; i++)
				{
					m_ParCoffeeEffect[i].Clear();
					m_ParCoffeeEffect[i].Play();
				}
			}
			break;
			
		case EObjectSkillEffect.Noodle:
			if (null == m_objNoodle)
			{
				m_objNoodle = InstantiateMainPanelMember("Ingame/Skill_Effect/Skill_Noodle", this.transform, Vector3.one);
				if (null != m_objNoodle)
				{
					m_ParNoodleEffect = m_objNoodle.GetComponentsInChildren<ParticleSystem>();
				}
			}
			
			if ( null != m_objNoodle)
			{
				m_objNoodle.SetActive(true);
				
				for(int i = 0 ; i < m_ParNoodleEffect.Length ; i++)
				{
					m_ParNoodleEffect[i].Clear();
					m_ParNoodleEffect[i].Play();
				}
			}
			break;
			
		case EObjectSkillEffect.Salt:
			if (null == m_objSalt)
			{
				m_objSalt = InstantiateMainPanelMember("Ingame/Skill_Effect/Skill_Salt", this.transform, Vector3.one);
				if (null != m_objSalt)
				{
					m_ParSaltEffect = m_objSalt.GetComponentsInChildren<ParticleSystem>();
				}
			}
			
			if ( null != m_objSalt)
			{
				m_objSalt.SetActive(true);
				
				for(int i = 0 ; i < m_ParSaltEffect.Length ; i++)
				{
					m_ParSaltEffect[i].Clear();
					m_ParSaltEffect[i].Play();
				}
			}
			break;
		
		case EObjectSkillEffect.Sonic:
			if (null == m_objSonic)
			{
				m_objSonic = InstantiateMainPanelMember("Ingame/Skill_Effect/Skill_Sonicboom", this.transform, Vector3.one);
				if (null != m_objSonic)
				{
					m_ParSonicEffect = m_objSonic.GetComponentsInChildren<ParticleSystem>();
					// The clip is played through the Animation on the prefab's root object.
					m_AniSonicEffect = m_objSonic.GetComponent<Animation>();
				}
			}
			
			if ( null != m_objSonic)
			{
				m_objSonic.SetActive(true);
				
				for(int i = 0 ; i < m_ParSonicEffect.Length ; i++)
				{
					m_ParSonicEffect[i].Clear();
					m_ParSonicEffect[i].Play();
				}
				
				// PlayNow starts the clip at once instead of waiting behind a clip that is already
				// playing.
				m_AniSonicEffect.PlayQueued(m_AniSonicEffectName, QueueMode.PlayNow);
			}
			break;
			
		case EObjectSkillEffect.Kiwon:
			if (null == m_objKiwon)
			{
				m_objKiwon = InstantiateMainPanelMember("Ingame/Skill_Effect/Skill_kiwoncham", this.transform, Vector3.one);
				if (null != m_objKiwon)
				{
					m_ParKiwonEffect = m_objKiwon.GetComponentsInChildren<ParticleSystem>();
					m_AniKiwonEffect = m_objKiwon.GetComponent<Animation>();
				}
			}
			
			if ( null != m_objKiwon)
			{
				m_objKiwon.SetActive(true);
				
				for(int i = 0 ; i < m_ParKiwonEffect.Length ; i++)
				{
					m_ParKiwonEffect[i].Clear();
					m_ParKiwonEffect[i].Play();
				}
				
				m_AniKiwonEffect.PlayQueued(m_AniKiwonEffectName, QueueMode.PlayNow);
			}
			break;
			
		case EObjectSkillEffect.Padong:
			if (null == m_objPadong)
			{
				m_objPadong = InstantiateMainPanelMember("Ingame/Skill_Effect/Skil_padong", this.transform, Vector3.one);
				if (null != m_objPadong)
				{
					m_ParPadongEffect = m_objPadong.GetComponentsInChildren<ParticleSystem>();
					m_AniPadongEffect = m_objPadong.GetComponent<Animation>();
				}
			}
			
			if ( null != m_objPadong)
			{
				m_objPadong.SetActive(true);
				
				for(int i = 0 ; i < m_ParPadongEffect.Length ; i++)
				{
					m_ParPadongEffect[i].Clear();
					m_ParPadongEffect[i].Play();
				}
				
				m_AniPadongEffect.PlayQueued(m_AniPadongEffectName, QueueMode.PlayNow);
			}
			break;
		}
		
		
	}

	
	/// <summary>
	/// A kind that was never played has no cached object, so it is skipped.
	/// </summary>
	public void StopObjectSkillEffect(EObjectSkillEffect ObjectEffect)
	{
		switch(ObjectEffect)
		{
		case EObjectSkillEffect.Coffee:
			if ( null != m_objCoffee)
			{
				for(int i = 0 ; i < m_ParCoffeeEffect.Length ; i++)
				{
					m_ParCoffeeEffect[i].Stop();
				}
				
				m_objCoffee.SetActive(false);
			}
			break;
			
		case EObjectSkillEffect.Noodle:
			if ( null != m_objNoodle)
			{
				for(int i = 0 ; i < m_ParNoodleEffect.Length ; i++)
				{
					m_ParNoodleEffect[i].Stop();
				}
				
				m_objNoodle.SetActive(false);
			}
			break;
			
		case EObjectSkillEffect.Salt:
			if ( null != m_objSalt)
			{
				for(int i = 0 ; i < m_ParSaltEffect.Length ; i++)
				{
					m_ParSaltEffect[i].Stop();
				}
				
				m_objSalt.SetActive(false);
			}
			break;
		
		case EObjectSkillEffect.Sonic:
			if ( null != m_objSonic)
			{
				for(int i = 0 ; i < m_ParSonicEffect.Length ; i++)
				{
					m_ParSonicEffect[i].Stop();
				}
				// The clip is stopped as well, so a later Play starts it from the beginning.
				m_AniSonicEffect.Stop();
				
				m_objSonic.SetActive(false);
			}
			break;
			
		case EObjectSkillEffect.Kiwon:
			if ( null != m_objKiwon)
			{
				for(int i = 0 ; i < m_ParKiwonEffect.Length ; i++)
				{
					m_ParKiwonEffect[i].Stop();
				}
				m_AniKiwonEffect.Stop();
				
				m_objKiwon.SetActive(false);
			}
			break;	
			
		case EObjectSkillEffect.Padong:
			if ( null != m_objPadong)
			{
				for(int i = 0 ; i < m_ParPadongEffect.Length ; i++)
				{
					m_ParPadongEffect[i].Stop();
				}
				m_AniPadongEffect.Stop();
				
				m_objPadong.SetActive(false);
			}
			break;	
		}
		
		
	}
}
