/*
 * Two values, UD at 0 and LR at 1; the default is UD.
 */
namespace DefineEnum
{
	public enum GAMEINFO_SEP
	{
		GAMEINFO_SEP_UD = 0,
		GAMEINFO_SEP_LR = 1
	}
}
