/*
 * Groups grade, target and owner action types and AI type; equality compares all four fields, and
 * both operators defer to Equals.
 */
namespace MuhanDefine
{
	public struct AI_ActionTypebyGrade	
	{		
		public int Grade;
		public int TargetActionType;
		public int OwnerActionType;
		public int AIType;
		
		public override bool Equals (System.Object obj)
		{
			// The unboxing cast throws if obj is null or another type.
			AI_ActionTypebyGrade other = (AI_ActionTypebyGrade)obj;
			return (Grade==other.Grade && TargetActionType==other.TargetActionType
				&& OwnerActionType==other.OwnerActionType && AIType == other.AIType);
		}
		
		public override int GetHashCode ()
		{
			// A constant hash stays consistent with Equals for equal values.
			return 0;
		}
		
		public static bool operator == ( AI_ActionTypebyGrade lhs, AI_ActionTypebyGrade rhs )
		{
			return lhs.Equals( rhs );
		}
		
		public static bool operator != ( AI_ActionTypebyGrade lhs, AI_ActionTypebyGrade rhs )
		{
			return !lhs.Equals( rhs );
		}
	}
}
