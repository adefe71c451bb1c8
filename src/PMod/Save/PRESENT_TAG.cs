/*
 * Fifteen presents numbered 0 to 14, with NONE at -1, so default(PRESENT_TAG) is APRON and not
 * NONE.
 */
namespace PMod.Save
{
	public enum PRESENT_TAG
	{
		NONE = -1,
		APRON = 0,
		RUNNING_TOP = 1,
		MAWASHI = 2,
		COOL_MASK = 3,
		CHEFS_HAT = 4,
		HEADPHONES = 5,
		CHAMPIONS_BELT = 6,
		WHITE_GUITAR = 7,
		ALOHA_SET = 8,
		SUPERHERO_SCARF = 9,
		CROWN = 10,
		WIG = 11,
		CAMERA = 12,
		DUCKY = 13,
		WINTER_SCARF = 14
	}
}
