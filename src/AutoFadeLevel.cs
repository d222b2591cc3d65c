using UnityEngine;
using System.Collections;

/// <summary>
/// Scene change behind a full-screen fade: fades to the colour, loads the level, then fades back.
/// Lives on its own object that survives scene loads. SetAsyncLoad chooses whether the level loads
/// in the background (then _StartAsyncLoading is raised for the scenes' OnGUI to clear).
/// </summary>
public class AutoFadeLevel : MonoBehaviour
{
	static AutoFadeLevel m_instance = null;

	public static bool _StartAsyncLoading = false;

	public bool m_Fading = false;

	private bool m_isAsyncLoad = false;
	private float m_fAlpha = 0.0f;
	private Color m_color = Color.black;

	public static AutoFadeLevel Instance
	{
		get
		{
			if (null == m_instance)
			{
				GameObject go = new GameObject("_AutoFadeLevel");
				DontDestroyOnLoad(go);
				m_instance = go.AddComponent<AutoFadeLevel>();
			}
			return m_instance;
		}
	}

	public static bool Fading
	{
		get { return null != m_instance && m_instance.m_Fading; }
	}

	public static void LoadLevel(string levelName, float fadeOutTime, float fadeInTime, Color color)
	{
		if (Fading)
			return;
		Instance.StartCoroutine(Instance.Fade(levelName, fadeOutTime, fadeInTime, color));
	}

	public void SetAsyncLoad(bool isAsyncLoad)
	{
		m_isAsyncLoad = isAsyncLoad;
	}

	IEnumerator Fade(string levelName, float fadeOutTime, float fadeInTime, Color color)
	{
		m_Fading = true;
		m_color = color;

		m_fAlpha = 0.0f;
		while (m_fAlpha < 1.0f)
		{
			yield return null;
			m_fAlpha = (fadeOutTime > 0.0f) ? Mathf.Clamp01(m_fAlpha + Time.deltaTime / fadeOutTime) : 1.0f;
		}

		if (m_isAsyncLoad)
		{
			_StartAsyncLoading = true;
			yield return Application.LoadLevelAsync(levelName);
		}
		else
		{
			Application.LoadLevel(levelName);
			yield return null;
		}

		while (m_fAlpha > 0.0f)
		{
			yield return null;
			m_fAlpha = (fadeInTime > 0.0f) ? Mathf.Clamp01(m_fAlpha - Time.deltaTime / fadeInTime) : 0.0f;
		}
		m_Fading = false;
	}

	void OnGUI()
	{
		if (!m_Fading)
			return;
		GUI.color = new Color(m_color.r, m_color.g, m_color.b, m_fAlpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
	}
}
