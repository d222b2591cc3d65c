namespace MuhanDefine
{
	using UnityEngine;
	using SytaLin;

	/// <summary>
	/// Equipment record: the table row (ID to AssetID) plus what the server says about an owned
	/// item (Slot, ItemDBID, ReinforceLvl, runes). A value type, so a copy can be changed without
	/// touching the original; arrRuneInfo is an array and stays shared between copies.
	/// </summary>
	public struct iEquip
	{
		public int		ID;
		public string	CodeName;
		public int		EquipGrade;
		public int		EquipType;
		public int		EquipAttrType;
		public int		EquipAttrValue;
		public int		RuneCnt;
		public string	DescKey;
		public int		AssetID;

		public int		Slot;
		public long		ItemDBID;
		public int		ReinforceLvl;
		public iRuneInfo[] arrRuneInfo;

		// The base stats follow from the single attribute of the table row.
		public int AttackPower			{ get { return GetAttrValue(EEQUIP_ATTR_TYPE.IncAttackPower); } }
		public int DefencePower			{ get { return GetAttrValue(EEQUIP_ATTR_TYPE.IncDefencePower); } }
		public int HealthPoint			{ get { return GetAttrValue(EEQUIP_ATTR_TYPE.IncHealthPoint); } }
		public int CriticalRate			{ get { return GetAttrValue(EEQUIP_ATTR_TYPE.IncCriticalRate); } }
		public int AttackSpeed			{ get { return GetAttrValue(EEQUIP_ATTR_TYPE.IncAttackSpeed); } }
		public int CounterAttackRate	{ get { return GetAttrValue(EEQUIP_ATTR_TYPE.IncCounterAttackRate); } }

		int GetAttrValue(EEQUIP_ATTR_TYPE eType)
		{
			return EquipAttrType == (int)eType ? EquipAttrValue : 0;
		}

		/// <summary>
		/// Takes the table fields of src; Slot, ItemDBID, ReinforceLvl and the runes stay as they are.
		/// </summary>
		public void Copy(iEquip src)
		{
			ID				= src.ID;
			CodeName		= src.CodeName;
			EquipGrade		= src.EquipGrade;
			EquipType		= src.EquipType;
			EquipAttrType	= src.EquipAttrType;
			EquipAttrValue	= src.EquipAttrValue;
			RuneCnt			= src.RuneCnt;
			DescKey			= src.DescKey;
			AssetID			= src.AssetID;
		}

		public string GetName()
		{
			return Localization.instance.Get(CodeName);
		}

		/// <summary>
		/// EquipGrade 1 to 7 maps to C, B, A, S, SS, SSS, L; anything else gives "C".
		/// </summary>
		public string GetGradeString()
		{
			string[] strGradeString = new string[] { "C", "B", "A", "S", "SS", "SSS", "L" };
			return (EquipGrade < 1 || EquipGrade > 7) ? "C" : strGradeString[EquipGrade - 1];
		}

		public Texture GetPortrait()
		{
			return Define.Instance.GetEquipIcon(ID);
		}
	}
}
