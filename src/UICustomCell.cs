using UnityEngine;
using MuhanDefine;

public class UICustomCell : MonoBehaviour
{
	public UITexture m_profile;
	public UILabel m_strName;

	/// <summary>
	/// Intended for subclasses to override.
	/// </summary>
	public virtual void Pressed()
	{
	}

	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
