/*
 * Shows round markers. Both objects start hidden, SetCurrentActiveMatch toggles the match marker,
 * and SetResultRound shows the lose marker on a loss while a win leaves it unchanged.
 */
using UnityEngine;

public class InGameSetNewPvPBattleRoundMatch : MonoBehaviour {

	public	GameObject	m_objMatch;
	public	GameObject	m_objLose;

	void Start () {
		m_objMatch.SetActive( false );
	
		m_objLose.SetActive( false );		
		}
				
	public void SetResultRound( bool bWin )
	{
		if( false == bWin )
		{
			m_objLose.SetActive( true );
		}
	}

	public void SetCurrentActiveMatch( bool bOn )
	{
		m_objMatch.SetActive( bOn );
	}
}
