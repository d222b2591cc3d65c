using UnityEngine;

public class InGameInfinityBackgroundRound : MonoBehaviour 
{
	public UILabel m_Round;

	// Use this for initialization
	void Start () 
	{
		// The round index starts at zero, so round 0 shows "1".
		m_Round.text = (InGameSystem.Instance.GetInfinityRound + 1).ToString();
	}

	/// <summary>
	/// Updates the label after the round changes, because Start runs only once.
	/// </summary>
	public void SetRound()
	{
		m_Round.text = (InGameSystem.Instance.GetInfinityRound + 1).ToString();
	}
}
