/*
 * Plays enter and exit clips for UI panels from one persistent instance that keeps a queue of
 * entries. addAnimationPanel sets the clip to a small non-zero time and, for entering panels,
 * pushes them far back on z. LateUpdate then advances each active entry's frame counter and calls
 * the UIPopupPanel enter or exit hook once. It starts the clip at count 3 and restores z at count
 * 4. When the clip is done it removes the entry and deactivates exiting panels.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPanelAnimListener : MonoBehaviour {
  private static UIPanelAnimListener ms_instance;
  private List<iAnimPanel> m_animPanels = new List<iAnimPanel>();

  class iAnimPanel {
    public UIPanel panel;
    public string strAnimName;
    public bool isExit;
    public bool isEvtRuned;
    public string curScene;
    public int updateCount;
    public float originZP;
  }

  public void clearAnimPanels() {
    m_animPanels.Clear();
  }
  
  public int GetAnimPanelCount() { return m_animPanels.Count; }
  
  public string LogAnimPanelName(int index) {
    return m_animPanels[index].panel.name;
  }
  
  /// <summary>
  /// Reuses any instance already in the scene; otherwise it creates one that survives scene loads.
  /// </summary>
  public static UIPanelAnimListener Instance {
    get {
      if (null == ms_instance) {
        ms_instance = FindObjectOfType(typeof(UIPanelAnimListener)) as UIPanelAnimListener;
        if (null == ms_instance) {
          GameObject go = new GameObject("UIPanelAnimListener");
          DontDestroyOnLoad(go);
          ms_instance = go.AddComponent<UIPanelAnimListener>();
        }
      }
      return ms_instance;
    }
  }

  void Start () {
  }

  void LateUpdate () {
    if(m_animPanels.Count <= 0) {
      return;
    }

    // Outside test mode, entries from an earlier scene are dropped, and so are entries whose panel
    // was destroyed. Inactive panels stay queued without counting frames.
    for(int i=0; i < m_animPanels.Count; i++) {
      iAnimPanel animPanel = m_animPanels[i];
      // 이전씬 오브젝트 체크
      if(MuhanDefine.Define.Instance.isTestMode == false && animPanel.curScene != MuhanDefine.Define._currentScene) {
        m_animPanels.RemoveAt(i--); 
        continue;       
      }
      
      if(animPanel.panel == null) {
        m_animPanels.RemoveAt(i--);
        continue;
      }

      if(animPanel.panel.gameObject.activeSelf == false) {
        continue;
      }

      // The count grows only on active frames. The first frame is skipped, and the hook runs from
      // the second.
      if ((animPanel.updateCount += 1) <= 1) {
        continue;
      }
      
      AnimationState animState = animPanel.panel.animation[animPanel.strAnimName];
      
      if(animPanel.panel != null && animPanel.updateCount == 3) {
        animPanel.panel.animation.Play(animPanel.strAnimName);
      }
      
      UIPopupPanel popupPanel = animPanel.panel.GetComponent<UIPopupPanel>();
      if(animPanel.isEvtRuned == false) {
        if(animPanel.isExit == true){
          if(popupPanel != null) popupPanel.ExitPanel();
        } else {
          if(popupPanel != null) popupPanel.EnterPanel();
        }
        animPanel.isEvtRuned = true;
      }

      // Every panel's clip was started above; this second Play, for an awake popup that has entered
      // or is exiting, leaves a running clip as it is.
      if(popupPanel != null && popupPanel.IsPopupPanelAwake == true && animPanel.updateCount == 3) {
        if(animPanel.isExit == true || popupPanel.IsPopupPanelEntered == true) {
          animPanel.panel.animation.Play(animPanel.strAnimName);
        }
      } 
     
      if(animPanel.isExit == false && animPanel.updateCount == 4) {
        Vector3 vpos = animPanel.panel.transform.localPosition;
        vpos.z = animPanel.originZP;
        animPanel.panel.transform.localPosition = vpos;
      }
      
      // A time of 0 or at least the clip length ends the entry. The 0.001 set in addAnimationPanel
      // keeps the clip from counting as finished at count 2, before Play has run.
      if(animState.time == 0f || animState.time >= animState.length) {

        animPanel.panel.animation.Stop(animPanel.strAnimName);
        m_animPanels.RemoveAt(i--);

        if(animPanel.isExit == true) {
          
          UIPopupPanel subPopupPanel = animPanel.panel.GetComponent<UIPopupPanel>();
          if(subPopupPanel != null) {
            subPopupPanel.DidEndedExitAnim();
          }
          
          animPanel.panel.gameObject.SetActive(false);
          
        } else {
          
          UIPopupPanel subPopupPanel = animPanel.panel.GetComponent<UIPopupPanel>();
          if(subPopupPanel != null) {
            subPopupPanel.DidEndedAppearAnim();
          }
          
        }
        
      }
            
    }
  }

  /// <summary>
  /// A request for a panel whose name is already queued is dropped, even with another clip or
  /// direction. A null clip and a panel without an Animation are dropped too. Entering panels sit
  /// at z 10000 until LateUpdate restores originZP at count 4.
  /// </summary>
  public void addAnimationPanel(UIPanel panel, AnimationClip animClip, bool isExit) {
    if(animClip == null) {
      return;
    }

    foreach(iAnimPanel ap in m_animPanels) {
      if(ap.panel.name == panel.name) {
        return;
      }
    }

    if(panel.animation != null) {
      panel.animation.Stop(animClip.name);
      panel.animation[animClip.name].time = 0.001f;
    } else {
      return;
    }

    iAnimPanel animPanel = new iAnimPanel();
    animPanel.panel = panel;
    animPanel.strAnimName = animClip.name;
    animPanel.isExit = isExit;
    animPanel.isEvtRuned = false;
    animPanel.curScene = MuhanDefine.Define._currentScene;
    animPanel.updateCount = 0;
    animPanel.originZP = panel.transform.localPosition.z;
    m_animPanels.Add(animPanel);
    
    if(isExit == false) {
      Vector3 vpos = panel.transform.localPosition;
      vpos.z = 10000f;
      panel.transform.localPosition = vpos;
    }
  }
}
