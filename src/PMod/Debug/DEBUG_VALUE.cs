/*
 * Twelve debug value kinds numbered 0 to 11, with GAME_TIME as the default zero.
 */
namespace PMod.Debug
{
	public enum DEBUG_VALUE
	{
		GAME_TIME = 0,
		DIAM_CM = 1,
		VOLUME = 2,
		POSITION = 3,
		INTERNAL_VELOCITY = 4,
		ANALOG_INPUT = 5,
		TARGET_POSITION = 6,
		SPEED_TOWARDS_TARGET = 7,
		AVG_SPEED_TOWARDS_TARGET = 8,
		VELOCITY = 9,
		KATAMARI_MATRIX = 10,
		PLAYER_SW_CHANGE = 11
	}
}
