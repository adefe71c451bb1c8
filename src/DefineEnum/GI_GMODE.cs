/*
 * Five mode codes from 0 to 4, with NORMAL as the default zero.
 */
namespace DefineEnum
{
	public enum GI_GMODE
	{
		GI_GMODE_NORMAL = 0,
		GI_GMODE_TUTORIAL = 1,
		GI_GMODE_TUTORIAL_B = 2,
		GI_GMODE_ENDING = 3,
		GI_GMODE_LOAD = 4
	}
}
