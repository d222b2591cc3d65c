/*
 * Shows one buff as an icon with a remaining-time label and a hold-to-show tooltip. initialize
 * stores the buff info, hides the widget for buff type 0, and picks the icon sprite from the type.
 * While in the Main scene, Update does two jobs. It refreshes the label about once a second from
 * the wall clock. It also times a press on the icon's collider: after 0.3 seconds it plays a sound
 * and opens the tooltip, and releasing the press hides it again.
 */
using UnityEngine;
using System;
using MuhanDefine;

public class UIBuffSkill : MonoBehaviour 
{
	public UISprite m_buffIcon;
	public UILabel m_strBuffRemainTime;
	public GameObject m_backTime;
	private iBuffInfo m_info;
	
	private float m_timer_update = 0f;
	public UIBuffTooltipContent m_tooltip;
	private float m_touchtimer = 0f;
	
	void Awake ()
	{
	}
	
	void OnEnable()
	{
		// Clears any hold that was in progress when the widget was disabled, so a new press starts
		// from zero.
		m_touchtimer = 0f;
	}
	
	void OnDisable()
	{
		if (m_tooltip != null)
		{
			m_tooltip.gameObject.SetActive(false);
		}
	}

	public void initialize(iBuffInfo buff)
	{
		m_info = buff;

		if (m_info.BuffType == 0)
		{
			gameObject.SetActive(false);
			return;
		}

		SetRemainBuffTimeLabel();

		if (m_buffIcon != null)
		{
			m_buffIcon.spriteName = "MainBuff_" + m_info.BuffType;
		}
	}

	private void SetRemainBuffTimeLabel()
	{
		if (m_strBuffRemainTime != null && m_info.RemainBuffSec > 0f)
		{
			m_strBuffRemainTime.gameObject.SetActive(true);
			m_backTime.SetActive(true);

            // Time left is worked out again from the start timestamp on each refresh, so frames
            // that were missed cause no drift.
            TimeSpan span = DateTime.Now.Subtract( m_info.RemainBuffSecStartup );

			int l_remainsec = (int)(m_info.RemainBuffSec - (float)span.TotalSeconds);

			if (m_info.RemainBuffSec > span.TotalSeconds)
			{
			    // Example: RemainBuffSec 3725 with 5 s elapsed gives 3720, so hour is 1 and min is
			    // 2, shown as "01:02". With 45 s left, both are 0 and the label shows "45sec".
			    int hour = l_remainsec / 3600;
			    int min = (l_remainsec - (hour * 3600)) / 60;

				if (hour > 0 || min > 0)
				{
					m_strBuffRemainTime.text = hour.ToString("D2") + ":" + min.ToString("D2");
				}
				else
				{
					m_strBuffRemainTime.text = l_remainsec.ToString() +"sec";
				}
			}
			else
			{
				// When the buff has expired, the whole widget is turned off, which also stops
				// Update and hides the tooltip through OnDisable.
				gameObject.SetActive(false);
			}
		}
		else
		{
			// Reached also when m_strBuffRemainTime is null.
			if (m_strBuffRemainTime != null)
			{
				m_strBuffRemainTime.gameObject.SetActive(false);
			}
			m_backTime.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (m_info.BuffType > 0 && m_info.RemainBuffSec > 0f)
		{
			update_buffRemainTime();
		}
		
		if (m_tooltip != null)
		{
			update_popuptouch();
		}
	}
	
	private void update_popuptouch()
	{
		if (Define._currentScene != "Main") return;

		if (m_touchtimer > 0)
		{
			float l_backTouchtimer;
			l_backTouchtimer = m_touchtimer;
			// The timer is clamped at 0.3, and the previous value is compared, so the tooltip
			// opens only on the frame the hold crosses 0.3 seconds.
			m_touchtimer += Time.smoothDeltaTime;
            if (m_touchtimer >= 0.3f)
            {
                m_touchtimer = 0.3f;
            }
			if (m_touchtimer >= 0.3f && l_backTouchtimer < 0.3f)
			{
				GameMain.GetGameMain().playAudioClip("UI_Select.ogg");
				onClickBuffIcon(m_buffIcon.gameObject);
			}

			if (InputHelper.IsPress == false)
			{
				m_tooltip.gameObject.SetActive(false);
				m_touchtimer = 0;
			}
		}
		else
		{
			if (InputHelper.IsPress && m_touchtimer == 0)
			{
				RaycastHit hit;
				Ray ray = GameMain.GetGameMain().m_uicamerafore.ScreenPointToRay(InputHelper.TouchPos);
				if (m_buffIcon.gameObject.collider.Raycast(ray, out hit, 100000f))
				{
					// A small non-zero start moves later frames into the hold branch above, which
					// keeps counting for as long as the press lasts.
					m_touchtimer = 0.02f;
				}
			}
		}
	}

	//----------------------------
	private void update_buffRemainTime()
	{
		if (Define._currentScene != "Main") return;

		m_timer_update += Time.deltaTime;

		// The accumulator is reset only when the label refreshes, so this fires about once per
		// second.
		if (m_info.BuffType > 0 && m_timer_update >= 1f)
		{
			if (m_info.RemainBuffSec > 0f)
			{
				m_timer_update = 0;
				SetRemainBuffTimeLabel();
			}
		}
	}
	
	//------------------------------------
	private void onClickBuffIcon(GameObject go)
	{
		if (m_tooltip != null)
		{
			string bufName = KeyTextReader.Instance.Get("BuffSkillName" + m_info.BuffType);
			string comment = string.Empty;
			// Value is in hundredths of a percent, so 1250 becomes "12.5%".
			string range = "" + m_info.Value / 100f + "%";
			m_tooltip.Initialize(bufName, comment, range);
			m_tooltip.gameObject.SetActive(true);
		}
	}
}
