/*
 * Five mouth entries whose names run from 1 to 5 and whose values run from 0 to 4.
 */
namespace DefineEnum
{
	public enum KING_MOUTH
	{
		KING_MOUTH_1 = 0,
		KING_MOUTH_2 = 1,
		KING_MOUTH_3 = 2,
		KING_MOUTH_4 = 3,
		KING_MOUTH_5 = 4
	}
}
