/*
 * Shakes a camera object up and down along a fading sine wave while easing it sideways toward a
 * target offset. PlayCameraShake zeroes the local y and starts the DoShake coroutine if none is
 * running. Outside stress mode it also sets the sideways target, and Update then damps the
 * position toward that target each frame. SetShakeObject must be called first, since
 * PlayCameraShake and Update both read m_ShakeObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// カメラシェイクのクラス。
/// </summary>
public class CameraShake : MonoBehaviour {

	/// <summary>
    /// 震える度合い、震える時間、強さ
    /// </summary>
    public float m_fDistance			= 0.8f;
	public float m_fDecreasePercentage	= 0.5f;
	public float m_fSpeed				= 50.0f;
	
	public float m_fMoveValue 			= 5f;
	public float m_fDefenseMoveValue 	= 5f;
	
	public float MinMove				= -105f;
	public float MaxMove				= 105f;
	
	public float m_fSmoothTime 			= 0.05f;
	
    public int   m_fShakeNumber			= 8;
	
	private InGameUser m_eUser			= InGameUser.None;
	
	private Vector3 m_Velocity						= Vector3.zero;
	private Vector3 m_vMove 						= Vector3.zero;
	
	private bool m_isShake							= false;
	private bool m_bMove							= false;
	
	private GameObject m_ShakeObject				= null;		// Camera object
	
	public void SetShakeObject( GameObject obj )
	{
		m_ShakeObject = obj;
	}

	public void PlayCameraShake( InGameUser isUser, bool isDefense = false )
	{
		// A call made while a shake is already running skips the reset and the coroutine start,
		// and only retargets the sideways move.
		if( !m_isShake ) {
			// Add for ios Crash
			Vector3 localPosition	= m_ShakeObject.gameObject.transform.localPosition;
			localPosition.y			= 0;
			m_ShakeObject.transform.localPosition = localPosition;
			StartCoroutine( DoShake() );
		}
		
		m_eUser = isUser;
		
		// StressMode では動きと位置調整が不要なので除外
		if( MuhanDefine.StartGameInfo.IsStressMode() ) {
			return;	
		}
		
		m_bMove			= true;
		
		// Defense
		float fCurrentMoveValue	= m_fMoveValue;
		if( isDefense ) fCurrentMoveValue = m_fDefenseMoveValue;
		
		// A nonzero enum value pushes right and zero pushes left, so with the defaults the target
		// is the current x plus or minus 5.
		int Direction	= System.Convert.ToBoolean( isUser ) ? 1 : -1;
		fCurrentMoveValue *= Direction;
		
		m_vMove			= m_ShakeObject.transform.localPosition;
		m_vMove.x		+= fCurrentMoveValue;
	}
	
	IEnumerator DoShake()
	{
        m_isShake = true;
		
        float fHitTime				= Time.time;
        Vector3 vOriginPosition		= m_ShakeObject.transform.localPosition;
        Vector3 vLocalPosition		= vOriginPosition;
		
        float fDistance				= m_fDistance;
        float fShakeNumber			= m_fShakeNumber;
       
        // Each cycle lasts until fTimer passes 2π, which takes about 0.126 seconds at speed 50,
        // and then the amplitude is scaled. With the defaults the eight cycles run at 0.8, 0.4,
        // 0.2 and so on down to 0.00625.
        while( fShakeNumber > 0 ) {
            float fTimer	= (Time.time - fHitTime) * m_fSpeed;
            float fPosX		= vOriginPosition.y + Mathf.Sin( fTimer ) * fDistance;
			
            vLocalPosition = m_ShakeObject.transform.localPosition;
            vLocalPosition.y = fPosX;
            m_ShakeObject.transform.localPosition = vLocalPosition;
            
            if( fTimer > Mathf.PI * 2 ) {
                fHitTime			= Time.time;
                fDistance			*= m_fDecreasePercentage;
                fShakeNumber--;
            }
			yield return null;
        }
		
		// Only y is zeroed, so the sideways position driven by Update is kept.
		vOriginPosition = m_ShakeObject.transform.localPosition;
		vOriginPosition.y = 0;
        m_ShakeObject.transform.localPosition = vOriginPosition;
		
		m_isShake = false;
	}
	
	void Update()
	{
		if( m_bMove ) {
			m_ShakeObject.transform.localPosition = Vector3.SmoothDamp( m_ShakeObject.transform.localPosition,
																		m_vMove,
																		ref m_Velocity,
																		m_fSmoothTime );
			
			if( m_eUser == InGameUser.Player && m_vMove.x < MinMove ) {
				m_vMove.x = MinMove;
			}
			else if( m_eUser == InGameUser.NPC && m_vMove.x > MaxMove ) {
				m_vMove.x = MaxMove;
			}
		}
	}
}
