namespace StaticDataDefine
{
	/// <summary>
	/// How a shop purchase was paid, as the reply's eMoneyType (SytaLin.EMONEY_TYPE) reports it. A
	/// free draw uses no money and reports no money type.
	/// </summary>
	public enum PaymentType
	{
		Gold = SytaLin.EMONEY_TYPE.eMoneyType_Gold,
		Free = SytaLin.EMONEY_TYPE.eMoneyType_Invalid,
	}
}
