/*
 * Holds four AI action values, cached on first GetInfo call as an array in Idle, Attack, Defense,
 * Skill order.
 */
namespace MuhanDefine
{
	public struct AI_ActionInfo
	{		
		public float Idle;
		public float Attack;
		public float Defense;
		public float Skill;
		
		public float[] arrInfo;
		
		public float[] GetInfo()
		{
			if (arrInfo == null)
				arrInfo = new float[]{Idle, Attack, Defense, Skill};
			
			return arrInfo;
		}
		
		public override string ToString ()
		{
			string retStr=string.Empty;
			
			// Each value gets a leading comma, e.g. ",1,2,0,0.5".
			foreach (float s in GetInfo())
				retStr += ","+s;
			
			return retStr;
		}
	}
}
