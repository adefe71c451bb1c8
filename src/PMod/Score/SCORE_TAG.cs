/*
 * Four score kinds: TIME at 0, SIZE at 1, COUNT_MIN at 2 and COUNT_MAX at 3.
 */
namespace PMod.Score
{
	public enum SCORE_TAG
	{
		TIME = 0,
		SIZE = 1,
		COUNT_MIN = 2,
		COUNT_MAX = 3
	}
}
