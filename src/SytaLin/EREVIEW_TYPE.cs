/*
 * Review targets coded explicitly 0 to 2.
 */
namespace SytaLin
{
	public enum EREVIEW_TYPE: int
	{
		eReviewType_FaceBook = 0,
		eReviewType_Google = 1,
		eReviewType_Cafe = 2
	}
}
