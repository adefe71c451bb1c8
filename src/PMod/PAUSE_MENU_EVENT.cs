/*
 * A single event id, GAME_PAUSED, which is 0 and also the default.
 */
namespace PMod
{
	public enum PAUSE_MENU_EVENT
	{
		GAME_PAUSED = 0
	}
}
