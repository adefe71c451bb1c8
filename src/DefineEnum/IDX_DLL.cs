/*
 * Eight index slots from 0 to 7; slots 5 to 7 have only numbered names.
 */
namespace DefineEnum
{
	public enum IDX_DLL
	{
		IDX_DLL_GAME = 0,
		IDX_DLL_SELECT = 1,
		IDX_DLL_OPENING = 2,
		IDX_DLL_ENDING = 3,
		IDX_DLL_RESULT = 4,
		IDX_DLL_05 = 5,
		IDX_DLL_06 = 6,
		IDX_DLL_07 = 7
	}
}
