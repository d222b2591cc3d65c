/*
 * Turns a UI click or trigger into panel navigation over the shared UIPanelAnimScene._PanelsLayer
 * stack, where index 0 is handled as the top entry. A trigger first creates the target panel
 * through a static table, built on first use, that maps a scene object's name to a creation method
 * on GameMain's m_panelMain. It then sets m_isEvent so that the stack work runs later, in
 * LateUpdate. There the component either unwinds the stack down to its target scene and starts it,
 * or, in restore or disappear mode, pops or restores earlier entries. Triggers are ignored while
 * UIPanelAnimListener still has animations queued.
 */
using UnityEngine;
using System.Collections.Generic;
using MuhanDefine;

[AddComponentMenu("GALNEVEX/UI/UIPanelAnimActivity")]
public class UIPanelAnimActivity : MonoBehaviour {
  /// <summary>
  /// Restore mode: an event walks back down the layer stack instead of opening m_animPanelScene.
  /// </summary>
  public bool m_isPreviousRestore;
  /// <summary>
  /// Disappear mode: an event pops the top layer entry and plays the current scene's outro.
  /// </summary>
  public bool m_isDisappearSelf;
  public UIPanelAnimScene m_animPanelScene;
  /// <summary>
  /// Read only in Awake, and only when no scene reference and neither mode flag is set; an empty or
  /// one-character name is ignored.
  /// </summary>
  public string m_animPanelSceneWithName;
  /// <summary>
  /// One-shot flag: the next event on the open-scene path is used up without touching the stack or
  /// calling onBeginEvent on the scene. It does not stop the panel creation that
  /// onAnimActivityTriggerEvent performs at once.
  /// </summary>
  private bool m_commendRefuse;
  
  /// <summary>
  /// Shared by every instance; LateUpdate clears it on each event, and
  /// onAnimActivityPreviousRestore records the top layer entry in it before unwinding.
  /// </summary>
  public static UIPanelAnimScene _SaveTopScene = null;
  
  /// <summary>
  /// Set by a trigger and consumed in the next LateUpdate, so the stack work runs after that
  /// frame's Update calls.
  /// </summary>
  private bool m_isEvent;
  delegate void AnimPanelDelegate();
  /// <summary>
  /// Static, so one table serves all instances; CreateAnimPanelScene fills it on first use. Each
  /// delegate is bound to the m_panelMain object present when the table is filled.
  /// </summary>
  static Dictionary<string, AnimPanelDelegate> m_arrCreatePanels = new Dictionary<string, AnimPanelDelegate>();
  
  /// <summary>
  /// Every instance registers its click handler. The name lookup is skipped when the inspector
  /// already supplies a scene or a mode, and setAnimPanelScene assigns only in the Main scene, so
  /// elsewhere m_animPanelSceneWithName has no effect.
  /// </summary>
  void Awake() {
    MuhanDefine.Define.Instance.AddClickEventListener(gameObject, onBeginEvent);
    if (m_isPreviousRestore == false && m_isDisappearSelf == false && m_animPanelScene == null && m_animPanelSceneWithName != null && m_animPanelSceneWithName.Length > 1) {
      InsertActivityTriggerScene(gameObject, m_animPanelSceneWithName);
    }
  }

  /// <summary>
  /// Keys must equal the GameObject names of the scene panels, because onAnimActivityTriggerEvent
  /// looks up m_animPanelScene.name. Dictionary.Add throws on a duplicate key, so each key may
  /// appear only once, and running this again without clearing first would throw.
  /// </summary>
  static void CreateAnimDelegateFunc() {
    m_arrCreatePanels.Add("100DailyCheck", GameMain.GetGameMain().m_panelMain.CreatePanelDailyCheck);
    m_arrCreatePanels.Add("16Dic", GameMain.GetGameMain().m_panelMain.CreatePanelDic);
    m_arrCreatePanels.Add("18Friend", GameMain.GetGameMain().m_panelMain.CreatePanelFriend);
    m_arrCreatePanels.Add("20Mail", GameMain.GetGameMain().m_panelMain.CreatePanelMail);
    m_arrCreatePanels.Add("6Mission", GameMain.GetGameMain().m_panelMain.CreatePanelMission);
    m_arrCreatePanels.Add("20Shop", GameMain.GetGameMain().m_panelMain.CreatePanelShop);
    m_arrCreatePanels.Add("20ShopEvent", GameMain.GetGameMain().m_panelMain.CreatePanelShopEvent);
    m_arrCreatePanels.Add("20PointShop", GameMain.GetGameMain().m_panelMain.CreatePanelPointShop);
    m_arrCreatePanels.Add("22ShopCharacterProcess", GameMain.GetGameMain().m_panelMain.CreatePanelShopCharacterProcess);
    m_arrCreatePanels.Add("22TutorialCharacterProcess", GameMain.GetGameMain().m_panelMain.CreatePanelTutorialCharacterProcess);
    m_arrCreatePanels.Add("13CharacterSuperMixProcess", GameMain.GetGameMain().m_panelMain.CreatePanelCharacterSuperMixProcess);
    m_arrCreatePanels.Add("13GachaProcess", GameMain.GetGameMain().m_panelMain.CreatePanelGachaProcess);
    m_arrCreatePanels.Add("13GachaEquipmentProcess", GameMain.GetGameMain().m_panelMain.CreatePanelGachaEquipmentProcess);
    m_arrCreatePanels.Add("21ShopCharacterResult", GameMain.GetGameMain().m_panelMain.CreatePanelCharacterShopResult);
    m_arrCreatePanels.Add("21ShopGemResult", GameMain.GetGameMain().m_panelMain.CreatePanelShopGemResult);
    m_arrCreatePanels.Add("12CharacterMixResult", GameMain.GetGameMain().m_panelMain.CreatePanelCharacterMixResult);
    m_arrCreatePanels.Add("100ShopConfirm", GameMain.GetGameMain().m_panelMain.CreatePanelShopConfirm);
    m_arrCreatePanels.Add("100ShopEventConfirm", GameMain.GetGameMain().m_panelMain.CreatePanelShopEventConfirm);
    m_arrCreatePanels.Add("100PointShopConfirm", GameMain.GetGameMain().m_panelMain.CreatePanelPointShopConfirm);
    m_arrCreatePanels.Add("100ShopConfirmFriend", GameMain.GetGameMain().m_panelMain.CreatePanelShopConfirmFriend);
    m_arrCreatePanels.Add("22ShopEquipmentProcess", GameMain.GetGameMain().m_panelMain.CreatePanelShopEquipProcess);
    m_arrCreatePanels.Add("22AwakeProcess", GameMain.GetGameMain().m_panelMain.CreatePanelAwakeProcess);
    m_arrCreatePanels.Add("21ShopEquipmentResult", GameMain.GetGameMain().m_panelMain.CreatePanelShopEquipResult);
    m_arrCreatePanels.Add("21ShopNormalResult", GameMain.GetGameMain().m_panelMain.CreatePanelShopNormalResult);
    m_arrCreatePanels.Add("21ShopPresenttResult", GameMain.GetGameMain().m_panelMain.CreatePanelShopPresentResult);
    m_arrCreatePanels.Add("100UserGradeInfo", GameMain.GetGameMain().m_panelMain.CreatePanelUserGradeInfo);
    m_arrCreatePanels.Add("100Top50", GameMain.GetGameMain().m_panelMain.CreatePanelTop50);
    m_arrCreatePanels.Add("4VSTeam", GameMain.GetGameMain().m_panelMain.CreatePanelVSTeam);
    m_arrCreatePanels.Add("2VS", GameMain.GetGameMain().m_panelMain.CreatePanelVS);
    m_arrCreatePanels.Add("2MainAct", GameMain.GetGameMain().m_panelMain.CreatePanelMainAct);
    m_arrCreatePanels.Add("3MainStage", GameMain.GetGameMain().m_panelMain.CreatePanelMainStage);
    m_arrCreatePanels.Add("5VSMatch", GameMain.GetGameMain().m_panelMain.CreatePanelVSMatch);
    m_arrCreatePanels.Add("3RankRecord", GameMain.GetGameMain().m_panelMain.CreatePanelRankRecord);
    m_arrCreatePanels.Add("12LegendEquip", GameMain.GetGameMain().m_panelMain.CreatePanelLegendEquip);
    m_arrCreatePanels.Add("12Awake", GameMain.GetGameMain().m_panelMain.CreatePanelOverEnchant);
    m_arrCreatePanels.Add("12CharacterEnchantResult", GameMain.GetGameMain().m_panelMain.CreatePanelCharacterEnchantResult);
    m_arrCreatePanels.Add("12CharacterLeveulUpResult", GameMain.GetGameMain().m_panelMain.CreatePanelCharacterLevelUpResult);
    m_arrCreatePanels.Add("12CharacterMixResultFailed", GameMain.GetGameMain().m_panelMain.CreatePanelCharacterMixResultFailed);
    m_arrCreatePanels.Add("100CharacterEquipMsgBox", GameMain.GetGameMain().m_panelMain.CreatePanelCharacterEquipMsgBox);
    m_arrCreatePanels.Add("100UpgradeInfo", GameMain.GetGameMain().m_panelMain.CreatePanelWayToStronger);
    m_arrCreatePanels.Add("100ClearGradeInfo", GameMain.GetGameMain().m_panelMain.CreatePanelClearGradeInfo);
    m_arrCreatePanels.Add("100Latto", GameMain.GetGameMain().m_panelMain.CreatePanelLatto);
    m_arrCreatePanels.Add("100Heart", GameMain.GetGameMain().m_panelMain.CreatePanelHeart);
    m_arrCreatePanels.Add("10Option", GameMain.GetGameMain().m_panelMain.CreatePanelOption);
    m_arrCreatePanels.Add("6Stress", GameMain.GetGameMain().m_panelMain.CreatePanelStress);
    m_arrCreatePanels.Add("6StressCharacter", GameMain.GetGameMain().m_panelMain.CreatePanelStressCharacter);
    m_arrCreatePanels.Add("6UserGacha9", GameMain.GetGameMain().m_panelMain.CreatePanelGacha9);
    m_arrCreatePanels.Add("6GachaSelect", GameMain.GetGameMain().m_panelMain.CreatePanelGachaSelect);
    m_arrCreatePanels.Add("100Quit", GameMain.GetGameMain().m_panelMain.CreatePanelQuit);
    m_arrCreatePanels.Add("19FriendCharacterInfo", GameMain.GetGameMain().m_panelMain.CreatePanelFriendCharacterInfo);
    m_arrCreatePanels.Add("17MainFriend", GameMain.GetGameMain().m_panelMain.CreatePanelMainFriend);
    m_arrCreatePanels.Add("51ChatCharacterInfo", GameMain.GetGameMain().m_panelMain.CreatePanelChatCharacterInfo);
    m_arrCreatePanels.Add("51ChatFriendInfo", GameMain.GetGameMain().m_panelMain.CreatePanelChatFriendInfo);
    m_arrCreatePanels.Add("50Chat", GameMain.GetGameMain().m_panelMain.CreatePanelChat);
    m_arrCreatePanels.Add("3Rank", GameMain.GetGameMain().m_panelMain.CreatePanelRank);
    m_arrCreatePanels.Add("5RankTeam", GameMain.GetGameMain().m_panelMain.CreatePanelRankTeam);
    m_arrCreatePanels.Add("100RankRewardList", GameMain.GetGameMain().m_panelMain.CreatePanelRankRewardList);
    m_arrCreatePanels.Add("16CharacterStanceResult", GameMain.GetGameMain().m_panelMain.CreatePanelCharacterStanceResult);
    m_arrCreatePanels.Add("3RankMuhan", GameMain.GetGameMain().m_panelMain.CreatePanelRankMuhan);
    m_arrCreatePanels.Add("100MsgBoxMuhan", GameMain.GetGameMain().m_panelMain.CreatePanelMsgBoxMuhan);
    m_arrCreatePanels.Add("100EnchantConfirm", GameMain.GetGameMain().m_panelMain.CreatePanelEnchantConfirm);
    m_arrCreatePanels.Add("11InventoryMain", GameMain.GetGameMain().m_panelMain.CreatePanelInventoryMain);
    m_arrCreatePanels.Add("100InventoryPopupItemSell", GameMain.GetGameMain().m_panelMain.CreatePanelInventoryPopupSellAll);
    m_arrCreatePanels.Add("100InventoryPopupDevide", GameMain.GetGameMain().m_panelMain.CreatePanelInventoryPopupDevide);
    m_arrCreatePanels.Add("100InventoryPopupMaterialSell", GameMain.GetGameMain().m_panelMain.CreatePanelInventoryPopupMaterialSell);
    m_arrCreatePanels.Add("100InventoryPopupResult", GameMain.GetGameMain().m_panelMain.CreatePanelInventoryPopupResult);
    m_arrCreatePanels.Add("22InventoryCombineProcess", GameMain.GetGameMain().m_panelMain.CreatePanelInventoryCombineProcess);
    m_arrCreatePanels.Add("100LegendEquipConfirm", GameMain.GetGameMain().m_panelMain.CreatePanelLegendEquipConfirm);
    m_arrCreatePanels.Add("2MainTower", GameMain.GetGameMain().m_panelMain.CreatePanelTower);
    m_arrCreatePanels.Add("4MainTeam", GameMain.GetGameMain().m_panelMain.CreatePanelMainTeam);
    m_arrCreatePanels.Add("17DicReward", GameMain.GetGameMain().m_panelMain.CreatePanelDicReward);
    m_arrCreatePanels.Add("11CharacterEnchant", GameMain.GetGameMain().m_panelMain.CreatePanelCharacterEnchant);
    m_arrCreatePanels.Add("11CharacterOverEnchant", GameMain.GetGameMain().m_panelMain.CreatePanelCharacterOverEnchant);
    m_arrCreatePanels.Add("11CharacterLevelUp", GameMain.GetGameMain().m_panelMain.CreatePanelCharacterLvUp);
    m_arrCreatePanels.Add("11CharacterMix", GameMain.GetGameMain().m_panelMain.CreatePanelCharacterMix);
    m_arrCreatePanels.Add("11CharacterSkill", GameMain.GetGameMain().m_panelMain.CreatePanelCharacterSkill);
    m_arrCreatePanels.Add("11Team", GameMain.GetGameMain().m_panelMain.CreatePanelTeam);
    m_arrCreatePanels.Add("15CharacterInfo", GameMain.GetGameMain().m_panelMain.CreatePanelCharacterInfo);
    m_arrCreatePanels.Add("100MissionReward", GameMain.GetGameMain().m_panelMain.CreatePanelMissionReward);
    m_arrCreatePanels.Add("100DropItemInfo", GameMain.GetGameMain().m_panelMain.CreatePanelDropItemInfo);
    m_arrCreatePanels.Add("100DropSPItemInfo", GameMain.GetGameMain().m_panelMain.CreatePanelSPDropItemInfo);
    m_arrCreatePanels.Add("6UserProfile", GameMain.GetGameMain().m_panelMain.CreatePanelUserProfile);
    m_arrCreatePanels.Add("99Quest", GameMain.GetGameMain().m_panelMain.CreatePanelQuest);
    m_arrCreatePanels.Add("100LoginConfirm", GameMain.GetGameMain().m_panelMain.CreatePanelLoginConfirm);
    m_arrCreatePanels.Add("100UnityAds", GameMain.GetGameMain().m_panelMain.CreatePanelUnityAds);
		m_arrCreatePanels.Add("100InventorySkillbookSell", GameMain.GetGameMain().m_panelMain.CreateSkillStoneSellConfirm);
		m_arrCreatePanels.Add("100CharSkillUpgradeConfirm", GameMain.GetGameMain().m_panelMain.CreateSkillUpgradeConfirm);
    m_arrCreatePanels.Add("100FacebookInvite", GameMain.GetGameMain().m_panelMain.CreatePanelFacebookInvite);
    
    m_arrCreatePanels.Add("100HelpSkill", GameMain.GetGameMain().m_panelMain.CreatePanelHelpSkill);
    m_arrCreatePanels.Add("100HelpPromotion", GameMain.GetGameMain().m_panelMain.CreatePanelHelpPromotion);
    m_arrCreatePanels.Add("100HelpAwaken", GameMain.GetGameMain().m_panelMain.CreatePanelHelpAwaken);
    
    m_arrCreatePanels.Add("100BuyCash", GameMain.GetGameMain().m_panelMain.CreatePanelBuyCash);
    m_arrCreatePanels.Add("100BuyGold", GameMain.GetGameMain().m_panelMain.CreatePanelBuyGold);
    m_arrCreatePanels.Add("100NicknameEdit", GameMain.GetGameMain().m_panelMain.CreatePanelNickEdit);
    
    m_arrCreatePanels.Add("100StressText", GameMain.GetGameMain().m_panelMain.CreatePanelStressText);
  }
  
  /// <summary>
  /// Emptying the table makes the next CreateAnimPanelScene rebuild it, binding the delegates to
  /// whatever m_panelMain exists at that time.
  /// </summary>
  public static void RemoveAnimDelegateFunc() {
    m_arrCreatePanels.Clear();
  }
  void LateUpdate() {
    if(m_isEvent == false) {
      return;
    }
    m_isEvent = false;
    _SaveTopScene = null;
    // _SaveTopScene was reset just above, so when onAnimActivityPreviousRestore runs from here it
    // takes its unwinding branch unless its disappear or popup branch applies.
    if(m_isPreviousRestore == true || m_isDisappearSelf == true) {
      onAnimActivityPreviousRestore();
    } else {
      // A refused command is dropped here and the flag is reset, so only one event is skipped.
      if(m_commendRefuse == true) {
        m_commendRefuse = false;
        return;
      }
      // The first loop only checks whether the target is on the stack by name. Without a match
      // nothing is removed, and the scene is started on top of the existing entries.
      bool isInPanel = false;
      if(UIPanelAnimScene._PanelsLayer.Count > 0) {
        for(int i=0; i < UIPanelAnimScene._PanelsLayer.Count; i++) {
          UIPanelAnimScene animPanel = UIPanelAnimScene._PanelsLayer[i];
          if(animPanel.name == m_animPanelScene.name) {
            isInPanel = true;
            break;
          }
        }
        if(isInPanel == true) {
          // Removes entries from the top down to and including the target. RemoveAt(i--) followed
          // by i++ keeps i at 0, so each pass removes the current top. Example: with [A, B, C] and
          // target B, A and then B are removed, leaving [C].
          for(int i=0; i < UIPanelAnimScene._PanelsLayer.Count; i++) {
            UIPanelAnimScene animPanel = UIPanelAnimScene._PanelsLayer[i];
            if(animPanel.name == m_animPanelScene.name) {
              UIPanelAnimScene._PanelsLayer.RemoveAt(i--); 
              break;           
            } else {
              UIPanelAnimScene._PanelsLayer.RemoveAt(i--);
            }
          }
        }
      }
      // m_animPanelScene is non-null here. onAnimActivityTriggerEvent and onBeginEvent set
      // m_isEvent only when a scene or a mode is configured, and both mode flags are false on this
      // path.
      m_animPanelScene.onBeginEvent();
    }
  }
  
  public void setCommendRefuse(bool fb) { m_commendRefuse = fb; }
  
  /// <summary>
  /// Does nothing for a null name or for a name with no entry in the table.
  /// </summary>
  public static void CreateAnimPanelScene(string strName) {
    if(strName == null) {
      return;
    }
    if(m_arrCreatePanels.Count == 0) {
      CreateAnimDelegateFunc();
    }
    if(m_arrCreatePanels.ContainsKey(strName) == true) {
      m_arrCreatePanels[strName].Invoke();
    }
  }
  
  /// <summary>
  /// In test mode the click handler sets m_isEvent itself, so this method returns at once. The
  /// listener check drops triggers while any panel animation is still queued. Creation happens
  /// immediately and before the mode check; only the stack work waits for LateUpdate.
  /// </summary>
  public void onAnimActivityTriggerEvent() {
    if(MuhanDefine.Define.Instance.isTestMode == true) {
      return;
    }
    if(UIPanelAnimListener.Instance.GetAnimPanelCount() > 0) {
      return;
    }
    if(m_animPanelScene != null) {
      CreateAnimPanelScene(m_animPanelScene.name);
    }
    if(m_isPreviousRestore == false && m_isDisappearSelf == false && m_animPanelScene == null) {
      return;
    }
    m_isEvent = true;
  }
  
  /// <summary>
  /// If no object has that name, the field keeps its old value; if the object has no
  /// UIPanelAnimScene, GetComponent returns null and the field becomes null.
  /// </summary>
  public void setAnimPanelScene(string strName) {
    // 하드코딩 방식 - 메인타이틀씬 에서만 사용할수 있다.
    if(MuhanDefine.Define._currentScene != "Main") {
      return;
    }
    GameObject go = GameObject.Find(strName);
    if(go != null) {
      m_animPanelScene = go.GetComponent<UIPanelAnimScene>();
    }
  }
  
  /// <summary>
  /// Disappear mode, or a current scene that is a popup: with more than one entry, the top entry is
  /// removed and the current scene plays its outro; otherwise nothing happens. In the other case,
  /// the top entry is saved in _SaveTopScene. Entries are then removed from the top while their
  /// m_Layer is at least the current scene's, and the first lower entry stays and is started.
  /// Example: layers 3, 3, 2 with current layer 3 remove two entries and start the layer-2 one. If
  /// no entry is lower, the stack ends empty and nothing starts.
  /// </summary>
  public void onAnimActivityPreviousRestore() {
    UIPanelAnimScene curScene = UIPanelAnimScene.GetCurrentScene();
    if(m_isDisappearSelf == true || (curScene != null && curScene.m_isPopup == true)) {
      if(UIPanelAnimScene._PanelsLayer.Count > 1) {
        UIPanelAnimScene._PanelsLayer.RemoveAt(0);
        curScene.onBeginEventOutro();
      }
    } else {
      if(m_isPreviousRestore == true || _SaveTopScene == null) {
        if(UIPanelAnimScene._PanelsLayer.Count > 0) {
          _SaveTopScene = UIPanelAnimScene._PanelsLayer[0];
        }
        for(int i=0; i < UIPanelAnimScene._PanelsLayer.Count; i++) {
          UIPanelAnimScene animPanel = UIPanelAnimScene._PanelsLayer[i];
          if(animPanel.m_Layer >= curScene.m_Layer) {
            UIPanelAnimScene._PanelsLayer.RemoveAt(i--);
          } else {
            animPanel.onBeginEvent();
            break;
          }
        }
      }
    }
  }
  
  /// <summary>
  /// Click handler registered in Awake. Outside test mode it does nothing, so real triggers must
  /// come through onAnimActivityTriggerEvent, which also creates the panel.
  /// </summary>
  void onBeginEvent(GameObject go) {
    if(m_isPreviousRestore == false && m_isDisappearSelf == false && m_animPanelScene == null) {
      return;
    }
    if(MuhanDefine.Define.Instance.isTestMode == true) {
      m_isEvent = true;
    }
  }
  
  /// <summary>
  /// Does nothing when the object has no UIPanelAnimActivity.
  /// </summary>
  public static void AnimActivityTriggerEvent(GameObject go) {
    UIPanelAnimActivity aa = go.GetComponent<UIPanelAnimActivity>();
    if(aa != null) {
     aa.onAnimActivityTriggerEvent();
    }
  }
  
  /// <summary>
  /// Returns true whenever the component exists, even when setAnimPanelScene assigned nothing
  /// because the scene is not Main or the name was not found.
  /// </summary>
  public static bool InsertActivityTriggerScene(GameObject go, string strSceneName) {
    UIPanelAnimActivity aa = go.GetComponent<UIPanelAnimActivity>();
    if(aa != null) {
      aa.setAnimPanelScene(strSceneName);
      return true;
    }
    return false;
  }
}
