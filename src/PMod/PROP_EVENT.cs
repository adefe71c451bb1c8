/*
 * A single event id, GAME_COLLECTED_PROP, which is 0 and also the default.
 */
namespace PMod
{
	public enum PROP_EVENT
	{
		GAME_COLLECTED_PROP = 0
	}
}
