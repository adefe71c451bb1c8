/*
 * A single event id, GAME_SET_STICK_STATE, which is 0 and also the default.
 */
namespace PMod
{
	public enum GAME_INPUT_EVENT
	{
		GAME_SET_STICK_STATE = 0
	}
}
