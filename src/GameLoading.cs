/*
 * Loading screen that puts a random eyecatch prefab under the first camera, then waits a few
 * frames before fading out to the scene named by _LoadingScene. Awake also records the current
 * level as loadingLevel while that is still -1.
 */
using UnityEngine;



public class GameLoading : UIPopupPanel
{
    public Camera[] m_cameras;
    public static string _LoadingScene = "Ingame";

    int m_loadStartCount;

    void Awake()
    {
        MuhanDefine.Define.Instance.SubmitScreenRatio(m_cameras);

        if (MuhanDefine.Define.Instance.loadingLevel == -1)
            MuhanDefine.Define.Instance.loadingLevel = Application.loadedLevel;

        int num = int.Parse(Localization.instance.Get("EyecatchCount"));
        // Random.Range with ints leaves out the upper bound, so on runs from 1 to num; for
        // example, 7 becomes "Eyecatch_007.prefab" through the D3 format.
        int on = Random.Range(0, num) + 1;
        if(num > 0)
        {
            GameObject prefab = MuhanDefine.Define.Instance.LoadPrefabFromAssetBundle("Eyecatch_" + on.ToString("D3") + ".prefab", "eyecatchData.ab");
            GameObject eyecatch = Instantiate(prefab) as GameObject;
            if(eyecatch != null)
            {
                eyecatch.transform.parent = m_cameras[0].transform;
                eyecatch.transform.localPosition = Vector3.zero;
                eyecatch.transform.localScale = Vector3.one;
                eyecatch.SetActive(true);
            }
        }
    }

    void OnDestroy()
    {
    }

    // Use this for initialization
    void Start()
    {
        MuhanDefine.Define.Instance.RemoveAllPortraitDictionary();
        m_loadStartCount = 5;
    }

    void LateUpdate()
    {
        // Counts down from the 5 set in Start, so the load begins on the fifth LateUpdate and runs
        // only once, since the counter then stays at 0.
        if(0 < m_loadStartCount && (--m_loadStartCount) == 0)
        {
            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.InversedLarge);
            Handheld.StartActivityIndicator();
            AutoFadeLevel.Instance.SetAsyncLoad(false);
            MuhanDefine.Define.Instance.LoadSceneLevelWithFadeOut(_LoadingScene, 0.05f, 0.5f, new Color(0.0f, 0.0f, 0.0f, 1.0f));

        }
    }
}
