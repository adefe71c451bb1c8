/*
 * Three bucket kinds from 0 to 2: two time granularities and one size granularity.
 */
namespace PMod.Score
{
	public enum SCORE_BUCKET_TAG
	{
		TIME_TRUNCATED_SECOND = 0,
		TIME_EXACT = 1,
		SIZE_TRUNCATED_MM = 2
	}
}
