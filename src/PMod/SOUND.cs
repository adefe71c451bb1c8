/*
 * Ten sound ids from 0 to 9; the five fixed bonk sounds, 0 to 4, come before GAME_BONK_RANDOM at
 * 5.
 */
namespace PMod
{
	public enum SOUND
	{
		GAME_BONK_A = 0,
		GAME_BONK_B = 1,
		GAME_BONK_C = 2,
		GAME_BONK_D = 3,
		GAME_BONK_E = 4,
		GAME_BONK_RANDOM = 5,
		GAME_BRAKE = 6,
		SELECT_MISSION_HOVER = 7,
		COMMON_ACK_NEUTRAL = 8,
		COMMON_ACK_NEGATIVE = 9
	}
}
