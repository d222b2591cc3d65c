/*
 * Shows the objects in m_sceneObjects one at a time as a cut scene, moving on with each
 * onClickNext. After the last one, it sends onClickExitCutScene, with the exit button, to the
 * object given to SetSendObject. SetSceneButton must be called before Start, because the first
 * NextScene already uses the next button.
 */
using UnityEngine;
using System.Collections;



public class GameCutScene : MonoBehaviourObject
{
    public GameObject[] m_sceneObjects;

    int m_current;
    GameObject m_BtnNext;
    GameObject m_BtnExit;
    GameObject m_sendObject;

	void Awake()
    {
        // Starts before the first index, so the NextScene call in Start lands on 0 and hides
        // nothing.
        m_current = -1;
    }

    void Start()
    {
        if (MuhanDefine.Define.Instance.isTestMode)
            AudioManager.Instance.EffectOnOff(true);
        for (int i = 0; i < m_sceneObjects.Length; i++)
            m_sceneObjects[i].SetActive(false);
        NextScene();
    }

    public void SetSceneButton(GameObject exitButton, GameObject nextButton)
    {
        m_BtnExit = exitButton;
        m_BtnNext = nextButton;
    }

    public void SetSendObject(GameObject objectBut)
    {
        m_sendObject = objectBut;
    }
    private void NextScene()
    {
        // prev keeps the old index. With three scenes, Start shows scene 0, and the third click
        // moves m_current to 3, which sends the exit message.
        int prev = m_current++;
        if (m_current < m_sceneObjects.Length)
        {
            if (0 <= prev)
                m_sceneObjects[prev].SetActive(false);
            if (m_sceneObjects[m_current].animation != null)
            {
                m_sceneObjects[m_current].SetActive(true);
                m_BtnNext.SetActive(false);
                m_sceneObjects[m_current].animation.Play();
            }
        }
        else
            m_sendObject.SendMessage("onClickExitCutScene", m_BtnExit);
    }

    public IEnumerator onEventAnimation(int intValue)
    {    
        yield return new WaitForEndOfFrame();
        m_BtnNext.SetActive(true);
     
    }
    
    public void onClickNext()
    {
        if (m_current >= m_sceneObjects.Length)
            return;
        NextScene();
    }
}
