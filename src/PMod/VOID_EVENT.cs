/*
 * Seven event ids from 0 to 6, with INIT as the default zero.
 */
namespace PMod
{
	public enum VOID_EVENT
	{
		INIT = 0,
		GAME_PHYSICS_START = 1,
		GAME_PHYSICS_TICK = 2,
		GAME_PHYSICS_STOP = 3,
		GAME_TIMER_END = 4,
		GAME_HUD_START = 5,
		GAME_UNPAUSED = 6
	}
}
