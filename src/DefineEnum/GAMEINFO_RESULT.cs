/*
 * Three outcome codes from 0 to 2, with EXIT as the default zero.
 */
namespace DefineEnum
{
	public enum GAMEINFO_RESULT
	{
		GAMEINFO_RESULT_EXIT = 0,
		GAMEINFO_RESULT_GAMEOVER = 1,
		GAMEINFO_RESULT_CLEAR = 2
	}
}
