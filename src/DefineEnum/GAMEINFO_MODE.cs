/*
 * Two values: GAMEINFO_MODE_1P is 0, the default, and GAMEINFO_MODE_VS is 1.
 */
namespace DefineEnum
{
	public enum GAMEINFO_MODE
	{
		GAMEINFO_MODE_1P = 0,
		GAMEINFO_MODE_VS = 1
	}
}
