/*
 * Four movement states, from INACTIVE at 0 to TIMER_COMPLETED at 3.
 */
namespace PMod.Overworld
{
	public enum EARTH_MVT_MODE
	{
		INACTIVE = 0,
		FLYING_BEFORE_TIMER = 1,
		TIMER_ON = 2,
		TIMER_COMPLETED = 3
	}
}
