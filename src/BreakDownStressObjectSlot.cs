/*
 * Spawns the breakable target for the object-breakdown game type. Awake loads a prefab from
 * Resources by the start info's asset ID, parents it under this slot and applies its stored local
 * transform. The spawned component is then exposed through StressObject.
 */
using UnityEngine;

public class BreakDownStressObjectSlot : MonoBehaviourObject {
	public CharacterEffect m_charEffect;
	private BreakDownStressObject m_StressObject;
	
	void Awake ()
	{
		switch (MuhanDefine.StartGameInfo.GameType)
		{
		case SytaLin.EGAME_TYPE.eGameType_BreakDownStressForObject :
			LoadBreakDownStressObject();
			break;	
		}
	}
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	public void LoadBreakDownStressObject()
	{
		// A test flag replaces the asset ID with the name set on InGameSystem, so a chosen object
		// can be loaded directly.
		if (InGameSystem.Instance.m_bTestAnimation)
			MuhanDefine.StartGameInfo.BreakDownStress.AppearanceObjectAssetID = InGameSystem.Instance.m_stressObjectName;
		
		GameObject obj = (GameObject)Instantiate(Resources.Load("TestResources/Prefab/Object/" + MuhanDefine.StartGameInfo.BreakDownStress.AppearanceObjectAssetID));
		
		// Parenting must come before SetPosition, which writes local position, rotation and scale.
		obj.transform.parent = _transform;
		
		m_StressObject = obj.GetComponent<BreakDownStressObject>();
		m_StressObject.SetPosition();
	}
	
	public BreakDownStressObject StressObject
	{
		get
		{
			return m_StressObject;
		}
	}
}
