/*
 * Plays a cut scene chosen by the static _strCutSceneName, which must be set before this panel
 * starts. Start instantiates "<name>.prefab" from the cutSceneData.ab asset bundle, attaches it
 * under this panel, and gives it the exit and next buttons. The exit button clears rechallenge and
 * revenge state, then loads the Main scene for names containing "End" and the Ingame scene
 * otherwise. The UIButtonPlayAnimation._isToolAnimation flag is set on Awake and cleared on
 * OnDisable.
 */
using UnityEngine;

public class UIPanelCutScene : MonoBehaviour
{
    public static string _strCutSceneName;
    public GameObject m_BtnExitCutScene;
    public GameObject m_BtnNext;

    GameCutScene m_sceneObject;
    #region INIT
    void Awake()
    {
        UIButtonPlayAnimation._isToolAnimation = true;
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnExitCutScene, onClickExitCutScene);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnNext, onClickNext);
    }

    void Start()
    {
        m_BtnExitCutScene.SetActive(true);
        // The next button starts hidden, and the cut scene receives it through SetSceneButton.
        m_BtnNext.SetActive(false);

        GameObject objChild = Instantiate(MuhanDefine.Define.Instance.LoadPrefabFromAssetBundle(_strCutSceneName + ".prefab", "cutSceneData.ab")) as GameObject;
        m_sceneObject = objChild.GetComponent<GameCutScene>();

        if (null != m_sceneObject)
        {
            m_sceneObject.SetSceneButton(m_BtnExitCutScene, m_BtnNext);
            m_sceneObject.SetSendObject(gameObject);

            objChild.transform.parent = gameObject.transform;
            // After re-parenting, the local position and scale are reset so the scene sits at the
            // panel's origin at scale 1.
            objChild.transform.localPosition = Vector3.zero;
            objChild.transform.localScale = Vector3.one;


            objChild.SetActive(true);
        }
    }
    void OnDisable()
    {

        UIButtonPlayAnimation._isToolAnimation = false;
    }
    #endregion

    #region EventHandler
    public void onClickExitCutScene(GameObject go)
    {
        MuhanDefine.StartGameInfo.isRechallengeBattle = false;
        MuhanDefine.StartGameInfo.RevengeRecordIdx = 0;

        if (_strCutSceneName.Contains("End"))
        {
            GameMain.BeginLoadingScene("Main");
        }
        else
        {
            GameMain.BeginLoadingScene("Ingame");
        }
    }
    public void onClickNext(GameObject go)
    {   
        // Next is forwarded to the cut scene component set up in Start.
        m_sceneObject.onClickNext();
    }
    #endregion

    #region Functions
    #endregion
}
