/*
 * A single event id, OVERWORLD_START, which is 0 and also the default.
 */
namespace PMod
{
	public enum STARTS_MOVER_EVENT
	{
		OVERWORLD_START = 0
	}
}
