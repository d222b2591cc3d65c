/*
 * Holds payment icon and subject label references; initialize does nothing.
 */
using UnityEngine;
using MuhanDefine;

public class UIPaymentInfo : MonoBehaviour {
	
	public UISprite  m_paymentIcon;
	public UILabel	 m_strSubject;
		
	// Use this for initialization
	void Awake ()
	{
	}
	public void initialize( iDeathMatch muhanData )
	{
	}
}
