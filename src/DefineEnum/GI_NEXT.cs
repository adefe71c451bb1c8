/*
 * Four codes from 0 to 3, with TAIKIKEN as the default zero.
 */
namespace DefineEnum
{
	public enum GI_NEXT
	{
		GI_NEXT_TAIKIKEN = 0,
		GI_NEXT_HOSHIZORA = 1,
		GI_NEXT_PHOTO = 2,
		GI_NEXT_KINOKO = 3
	}
}
