/*
 * Runs one UIPanel's enter and exit animation when a UIPanelAnimScene switches scenes. Intro and
 * outro entries map scene names to clips; each call looks for an entry naming the target scene and
 * otherwise falls back to the default clip. When a clip applies and _AtOnce is off, the panel is
 * handed to UIPanelAnimListener to animate. Otherwise the change finishes at once, notifying any
 * UIPopupPanel, and an outro also deactivates the object one frame later.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("GALNEVEX/UI/UIPanelAnimPlayer")]
public class UIPanelAnimPlayer : MonoBehaviour {
	public AnimationClip m_defaultIntroClip;
	public AnimationClip m_defaultOutroClip;

	[System.Serializable]
	public class iAnimPanel {
		public string[] m_panelScene;
		public AnimationClip m_animClip;
	}

	public iAnimPanel[] m_introAnim;
	public iAnimPanel[] m_outroAnim;

	UIPanel m_panel;

	void Awake() {
		m_panel = GetComponent<UIPanel>();
	}

	/// <summary>
	/// Fetches lazily because Awake has not run on a panel that was never active, and the scene
	/// controller queries players in that state.
	/// </summary>
	public UIPanel getPanel() {
		if (m_panel == null) {
			m_panel = GetComponent<UIPanel>();
		}

		return m_panel;
	}

	public void onBeginIntroEvent(UIPanelAnimScene targetAnimScene) {
		// Activating first also runs Awake if it has not run yet, so m_panel is set before it is
		// used below.
		if (gameObject.activeSelf == false) {
			gameObject.SetActive(true);
		}

		foreach(iAnimPanel check in m_introAnim) {
			foreach(string scene in check.m_panelScene) {
				if (scene != null) {
					if (targetAnimScene != null && scene == targetAnimScene.name) {
						if (check.m_animClip == null || UIPanelAnimScene._AtOnce == true) {
							if (UIPanelAnimScene._AtOnce == true && check.m_animClip != null) {
								// Sampling 0.01 s before the end puts the panel straight into its
								// near-final pose; for example, a 0.5 s clip is sampled at 0.49 s.
								m_panel.animation.gameObject.SampleAnimation(check.m_animClip, check.m_animClip.length - 0.01f);
							}
							else if (check.m_animClip == null && m_defaultIntroClip != null) {
								m_panel.animation.gameObject.SampleAnimation(m_defaultIntroClip, m_defaultIntroClip.length - 0.01f);
							}

							UIPopupPanel popuppanel = gameObject.GetComponent<UIPopupPanel>();
							if (popuppanel != null) {
								popuppanel.EnterPanel();
								popuppanel.DidEndedAppearAnim();
							}
						}
						else {
							// false marks this as an intro request; the outro calls below pass
							// true.
							UIPanelAnimListener.Instance.addAnimationPanel(m_panel, check.m_animClip, false);
						}

						return;
					}
				}
			}
		}

		if (m_defaultIntroClip == null || UIPanelAnimScene._AtOnce == true) {
			if (UIPanelAnimScene._AtOnce == true && m_defaultIntroClip != null) {
				m_panel.animation.gameObject.SampleAnimation(m_defaultIntroClip, m_defaultIntroClip.length - 0.01f);
			}

			UIPopupPanel popuppanel = gameObject.GetComponent<UIPopupPanel>();
			if (popuppanel != null) {
				popuppanel.EnterPanel();
				popuppanel.DidEndedAppearAnim();
			}
		}
		else {
			UIPanelAnimListener.Instance.addAnimationPanel(m_panel, m_defaultIntroClip, false);
		}
	}

	public void onBeginOutroEvent(UIPanelAnimScene targetAnimScene) {
		if (gameObject.activeSelf == false) {
			return;
		}

		foreach(iAnimPanel check in m_outroAnim) {
			foreach(string scene in check.m_panelScene) {
				if (scene != null) {
					if (targetAnimScene != null && scene == targetAnimScene.name) {
						if (check.m_animClip == null || UIPanelAnimScene._AtOnce == true) {
							UIPopupPanel popuppanel = gameObject.GetComponent<UIPopupPanel>();
							if (popuppanel != null) {
								popuppanel.ExitPanel();
								popuppanel.DidEndedExitAnim();
							}

							StartCoroutine(WaitHide(gameObject));
						}
						else {
							UIPanelAnimListener.Instance.addAnimationPanel(m_panel, check.m_animClip, true);
						}

						return;
					}
				}
			}
		}

		if (m_defaultOutroClip == null || UIPanelAnimScene._AtOnce == true) {
			UIPopupPanel popuppanel = gameObject.GetComponent<UIPopupPanel>();
			if (popuppanel != null) {
				popuppanel.ExitPanel();
				popuppanel.DidEndedExitAnim();
			}

			StartCoroutine(WaitHide(gameObject));
		}
		else {
			UIPanelAnimListener.Instance.addAnimationPanel(m_panel, m_defaultOutroClip, true);
		}
	}

	/// <summary>
	/// Yielding null resumes on the next frame, so the object stays active for the rest of the
	/// current one.
	/// </summary>
	IEnumerator WaitHide(GameObject go) {
		yield return null;
		go.SetActive(false);
	}
}
