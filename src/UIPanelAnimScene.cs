/*
 * Describes one UI scene by its panel players and switches to it in LateUpdate after onBeginEvent
 * or onBeginEventOutro sets a flag, so several calls in one frame are handled once. Entering a
 * scene plays intro on its own panels and, unless it is a popup, outro on the other active
 * GameMain panels. It then updates the static _PanelsLayer stack, where index 0 is the current
 * scene and index 1 the previous one. The outro path only runs outro on this scene's panels and
 * leaves the stack unchanged. _AtOnce lasts for one switch and is then cleared.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("GALNEVEX/UI/UIPanelAnimScene")]
public class UIPanelAnimScene : MonoBehaviour {
	public static List<UIPanelAnimScene> _PanelsLayer = new List<UIPanelAnimScene>();
	public static bool _AtOnce = false;

	public UIPanelAnimPlayer[] m_introPanelBehaviour;
	public bool m_isPopup = false;
	public int m_Layer = 1;

	bool m_beginEvent = false;
	bool m_beginEventOutro = false;
	GameMain m_gamemain;

	void Awake() {
		m_gamemain	= GameMain.GetGameMain();
	}

	void LateUpdate() {
		if (m_beginEvent == true) {
			UpdateEvent();
		}
	}

	private bool findPanelFromAmimScene(UIPanelAnimScene animScene, UIPanel panel) {
		foreach(UIPanelAnimPlayer panelBehaviour in m_introPanelBehaviour) {
			if(panelBehaviour != null && panelBehaviour.getPanel() == panel) {
				return true;
			}
		}

		return false;
	}

	static public void ClearScene() {
		_AtOnce = false;
		_PanelsLayer.Clear();
	}

	static public UIPanelAnimScene GetPreviousScene() {
		if (_PanelsLayer.Count < 2) {
			return null;
		}

		return _PanelsLayer[1];
	}

	static public UIPanelAnimScene GetCurrentScene() {
		if (_PanelsLayer.Count == 0) {
			return null;
		}

		return _PanelsLayer[0];
	}

	static public bool isExistScene(string strName) {
		for (int i = 0; i < _PanelsLayer.Count; ++i) {
			if (_PanelsLayer[i].name == strName) {
				return true;
			}
		}

		return false;
	}

	void UpdateEvent() {
		m_beginEvent = false;
		UIPanelAnimListener.Instance.clearAnimPanels();

		UIPanelAnimActivity.CreateAnimPanelScene(gameObject.name);

		if (m_beginEventOutro == true) {
			m_beginEventOutro = false;
			foreach(UIPanelAnimPlayer panelBehaviour in m_introPanelBehaviour) {
				if(panelBehaviour != null) {
					panelBehaviour.onBeginOutroEvent(null);
				}
			}
		}
		else {
			//first rooting (introPanel) effect
			foreach(UIPanelAnimPlayer panelBehaviour in m_introPanelBehaviour) {
				if(panelBehaviour == null) {
					continue;
				}
				// Without a saved top scene, the target is the stack's current top, which is read
				// before this scene is inserted further down.
				if (UIPanelAnimActivity._SaveTopScene != null) {
					panelBehaviour.onBeginIntroEvent(UIPanelAnimActivity._SaveTopScene);
				} else {
					panelBehaviour.onBeginIntroEvent(GetCurrentScene());
				}
				
			}

			//second rooting (outroPanel) effect
			if (m_isPopup == false){
				foreach(UIPanel panel in m_gamemain.m_panels) {
					if (panel == null) {
						continue;
					}
					if (!panel.gameObject.activeSelf) {
						continue;
					}
					if(findPanelFromAmimScene(this, panel) == true) {
						continue;
					}
					UIPanelAnimPlayer otherBehaviour = panel.GetComponent<UIPanelAnimPlayer>();
					if(otherBehaviour == null) {
						continue;
					}

					// Other panels get this scene as their target, so their outro entries are
					// keyed by the incoming scene's name.
					otherBehaviour.onBeginOutroEvent(this);
				}
			}

			//Layer management
			bool bPrev = false;
			if (_PanelsLayer.Count > 0) {
				for (int i = 0; i < _PanelsLayer.Count; ++i) {
					var beforScene = _PanelsLayer[i];
					if (beforScene.name == this.gameObject.name) {
						bPrev = true;
						break;
					}
				}

				// Returning to a stacked scene pops every entry above it and the old entry itself;
				// for [C, B, A], entering B leaves [A], and the insert below then gives [B, A].
				if (bPrev == true) {
					for (int i = 0; i < _PanelsLayer.Count; ++i) {
						var beforScene = _PanelsLayer[i];
						if (beforScene.name == this.gameObject.name) {
							_PanelsLayer.RemoveAt(i--);
							break;
						}
						// RemoveAt shifts the list down, and i-- keeps the loop on index 0.
						_PanelsLayer.RemoveAt(i--);
					}
				}
				else {
					// Otherwise entries are popped from the top while their layer is at least this
					// scene's; for [X layer 2, Y layer 1], entering at layer 2 leaves [Y], and
					// entering at layer 1 leaves [].
					for (int i = 0; i < _PanelsLayer.Count; ++i) {
						var beforScene = _PanelsLayer[i];
						if (beforScene.m_Layer >= this.m_Layer) {
							_PanelsLayer.RemoveAt(i--);
						}
						else {
							break;
						}
					}
				}
			}

			_PanelsLayer.Insert(0, this);
		}

		_AtOnce = false;
	}

	public void onBeginEvent() {
		m_beginEvent = true;
	}
	
	public void onBeginEventOutro() {
		m_beginEvent = true;
		m_beginEventOutro = true;
	}
}
