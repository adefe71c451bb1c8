/*
 * Four timer formats: DEFAULT at 0, then SECONDS, TENTHS and HUNDREDTHS.
 */
namespace PMod
{
	public enum TIMER_FORMAT_TAG
	{
		DEFAULT = 0,
		SECONDS = 1,
		TENTHS = 2,
		HUNDREDTHS = 3
	}
}
