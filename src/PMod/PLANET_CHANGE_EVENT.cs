/*
 * A single event id, OVERWORLD_PLANET_CHANGE, which is 0 and also the default.
 */
namespace PMod
{
	public enum PLANET_CHANGE_EVENT
	{
		OVERWORLD_PLANET_CHANGE = 0
	}
}
