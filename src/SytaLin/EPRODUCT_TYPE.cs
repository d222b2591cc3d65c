/*
 * Product kinds without a prefix: Normal is 0, Monthly 1 and Weekly 2.
 */
namespace SytaLin
{
	public enum EPRODUCT_TYPE: int
	{
		Normal = 0,
		Monthly,
		Weekly
	}
}
