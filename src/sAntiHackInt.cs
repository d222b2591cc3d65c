/// <summary>
/// An int kept XOR-masked in memory so a memory scanner does not find the plain value. Init()
/// draws a new mask and resets the value to 0; a default instance has mask 0 and also reads 0.
/// </summary>
public struct sAntiHackInt
{
	private static readonly System.Random s_random = new System.Random();

	private int m_iMask;
	private int m_iMaskedValue;

	public void Init()
	{
		m_iMask = s_random.Next(int.MinValue, int.MaxValue);
		m_iMaskedValue = m_iMask;
	}

	public int Int
	{
		get { return m_iMaskedValue ^ m_iMask; }
		set { m_iMaskedValue = value ^ m_iMask; }
	}
}
