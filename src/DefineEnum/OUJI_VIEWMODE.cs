/*
 * Three view modes: NORMAL at 0, JUMP at 1 and UP at 2.
 */
namespace DefineEnum
{
	public enum OUJI_VIEWMODE
	{
		OUJI_VIEWMODE_NORMAL = 0,
		OUJI_VIEWMODE_JUMP = 1,
		OUJI_VIEWMODE_UP = 2
	}
}
