/*
 * Initializes the shared Define instance, shows the logo for two seconds, then loads the Title
 * scene.
 */
using UnityEngine;
using System.Collections;

public class GameLogo : MonoBehaviour
{
    public static bool _SkipTutorial = false;
    public Camera[] m_cameras;

    float m_timer_logo;

    IEnumerator Start()
    {
		MuhanDefine.Define.Instance.initialize();
		
        yield return new WaitForSeconds(2.0f);
        Application.LoadLevel("Title");
    }

    void OnGUI()
    {
    }
}
